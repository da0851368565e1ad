/*
 * Popup that announces a newly unlocked menu function. Open(int) opens it only for MeunButtonData
 * ids whose c_type is 1, 2 or 4, and stores that id for the window to read; any other id does
 * nothing. Opening while the popup is showing closes it first. Close pops the next queued main
 * notice after the base close.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;


namespace RENLABEX.Ui
{
    public class UiNewFunctionLogic : BomberUiLogicBase
    {
        #region 成员变量

        private CMoudlePlay m_aMoudlePlay;

        private int m_nNewMainFuncId;

        const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NewFunctionWindow/ui_NewFunctionWindow.prefab";

        #endregion

        #region 属性

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public int NewMainFuncId { get { return m_nNewMainFuncId; } }

        #endregion

        #region 方法

        public UiNewFunctionLogic( CMoudlePlay aMoudleplay )
        {
            m_aMoudlePlay = aMoudleplay;

        }

        public override void Open()
        {
            if ( IsShowing )
            {
                Close();
            }

            AddNeedResources( strPath, TUiResourceType.EUi, false );
            base.Open();
        }

        public override void Close()
        {
            base.Close();

            m_aMoudlePlay.LogicUi.PopNewMainNotice();
        }

        public void Open( int nNewFuncId )
        {
            if ( AData<MeunButtonData>.Dict.ContainsKey( nNewFuncId ) )
            {
                if ( AData<MeunButtonData>.Dict[nNewFuncId].c_type == 1
                    || AData<MeunButtonData>.Dict[nNewFuncId].c_type == 4
                    || AData<MeunButtonData>.Dict[nNewFuncId].c_type == 2 )
                {
                    m_nNewMainFuncId = nNewFuncId;
                    Open();
                }
            }
        }
        #endregion
    }
}
