/*
 * Opens a window from a list window prefab and a list item prefab, and sends a request for one
 * territory's battle detail through the dragon vein logic. The play module is taken in the
 * constructor. Open returns at once while the window is showing, so repeated calls neither
 * register the resources again nor reopen it.
 */
using RENLABEX;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinSignUpInfoLogic : BomberUiLogicBase
    {
        public const string strSignListWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_SignUpListWindow.prefab";
        public const string strSignListItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/SignUpListWindow_listmodel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiUnionDragonVeinSignUpInfoLogic(CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }
        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(strSignListWindow, TUiResourceType.EUi);
            AddNeedResources(strSignListItem, TUiResourceType.EPanel);

            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }
        /************************** 方法 *****************************/
        public void SendRequestDragonBattleDetailMsgToServer(int captureId)
        {
            // captureId is passed through unchanged, and any reply is handled by
            // LogicUnionDragonVein rather than by this class.
            MoudlePlay.LogicUnionDragonVein.SendRequestDragonBattleDetailMsg(captureId);
        }
    }
}
