/*
 * Window logic for the festival main window. Open registers its single prefab and shows the window
 * only when it is not already showing. Close adds nothing to the base class. The help button opens
 * the play module's shared explanation window with a fixed text id.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiActivityFestivalVoteLogic:BomberUiLogicBase
    {
        private const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FestivalEventWindow/ui_FestivalEvent_MainWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiActivityFestivalVoteLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(const_strDesigner,TUiResourceType.EUi,false);
            // The resource is registered on every call, even when the window is already showing
            // and base.Open is skipped.
            if (!IsShowing) {
                base.Open();
            }
        }
        public override void Close() {
            base.Close();
        }
        /// <summary>
        /// 打开说明界面
        /// </summary>
        public void OnBtnHelpClick() {
            MoudlePlay.UICommonExplainLogic.Open(95000158);//问号说明
        }
    }
}
