/*
 * Opens the offline record window. Any instance that is already showing is closed first, the
 * window and its list panel are queued, and the 1955 request goes out through LogicOffLineGame
 * before base.Open(). Close does nothing beyond the base close.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    public class UiOffLineGameRecordLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/ui_GivingInformationWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/GivingInformationWindow_GivingList.prefab";

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiOffLineGameRecordLogic(global::RENLABEX.Game.CMoudlePlay _iMoudle) :base()
        {
            this.m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                this.Close();
            }
            this.AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            this.AddNeedResources(strPanelPath, TUiResourceType.EPanel);

            // The request goes out on every opening, including an opening that replaces a window
            // already showing.
            MoudlePlay.LogicOffLineGame.SendCGetBlessing1955();

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
