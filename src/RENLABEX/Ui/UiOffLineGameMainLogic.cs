/*
 * Runs the main offline hang-up window. Each opening closes an instance that is already showing,
 * queues the window and its two list panels, and sends the 1950 request through LogicOffLineGame.
 * Closing clears the offline game info held by LogicOffLineGame. The button handlers open the help
 * text or the record window, or pass the auto-buy setting to the server. The add button opens the
 * use-item list when the player holds a usable offline item and otherwise opens quick buy.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using message;
namespace RENLABEX.Ui
{
    public class UiOffLineGameMainLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/ui_OfflineWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/OfflineWindow_PlayerList.prefab";
        public const string strRecord_PanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/OfflineWindow_FloorList.prefab";

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiOffLineGameMainLogic(global::RENLABEX.Game.CMoudlePlay _iMoudle) :base()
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
            this.AddNeedResources(strRecord_PanelPath, TUiResourceType.EPanel);
            // The request is sent before base.Open().
            MoudlePlay.LogicOffLineGame.SendCOpenOutlineOnHook1950();
            base.Open();
        }

        public override void Close()
        {
            // The cached info is dropped, so the next opening relies on the reply to a fresh 1950
            // request.
            MoudlePlay.LogicOffLineGame.aOffLineGameInfo = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public void OnClickHelp()
        {
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.OffLineGame);
        }

        public void OnClickAdd()
        {
            CNormalItemInfo[] get_items = MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_OffLineUseItem);
            // If the result is null, empty, or has a count of 0 for every item, the loop is
            // skipped or finishes, and control falls through to quick buy. For example, counts of
            // [0, 2] open the list at i = 1.
            if (get_items != null && get_items.Length != 0)
            {
                for(int i=0;i<get_items.Length;i++)
                {
                    if(get_items[i].nCount > 0)
                    {
                        MoudlePlay.LogicOffLineGame.OffLineGameUseItemListLogic.Open();
                        return;
                    }
                }
            }
            // The item offered in quick buy comes from OffLineGameConfigData.buy_hangup_property.
            MoudlePlay.OpenUiForType(E_UIForType.UI_QuickBuy, OffLineGameConfigData.Get().buy_hangup_property);
        }

        public void OnClickDetailRecord()
        {
            MoudlePlay.LogicOffLineGame.OffLineGameRecordLogic.Open();
        }

        public void OnSetAutoBuy(bool bIsAutoBuy)
        {
            MoudlePlay.LogicOffLineGame.SendCAutoBuyHookCard1959(bIsAutoBuy);
        }
    }
}
