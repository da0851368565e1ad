/*
 * Opens the offline item card window used to pick an item to use. A call to Open while the window
 * is showing closes it first, so the window and its icon list panel are then queued fresh before
 * base.Open(). Close adds nothing beyond the base close.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using message;
namespace RENLABEX.Ui
{
    public class UiOffLineGameUseItemListLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/ui_OfflineCardWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/OfflineCardWindow_IconList.prefab";

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiOffLineGameUseItemListLogic(global::RENLABEX.Game.CMoudlePlay _iMoudle) :base()
        {
            this.m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // Closing first means each Open starts from a fresh queue of resources instead of
            // adding to a window that is already showing.
            if (IsShowing)
            {
                this.Close();
            }
            this.AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            this.AddNeedResources(strPanelPath, TUiResourceType.EPanel);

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
