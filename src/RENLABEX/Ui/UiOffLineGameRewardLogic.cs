/*
 * Shows the offline reward window. Opening it closes any instance already showing, queues the
 * window and an item panel, and sends the 1963 request. The rewards are read from
 * LogicOffLineGame.aOffLineRewardInfo, which Close sets to null. Confirm turns those rewards into
 * a list for the multi-item window and then closes, and Detail clears the bless flag before it
 * opens the record window.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    public class UiOffLineGameRewardLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OfflineWindow/ui_ProfitWindow.prefab";
        public const string strItem_PanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiOffLineGameRewardLogic(global::RENLABEX.Game.CMoudlePlay _iMoudle) :base()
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
            this.AddNeedResources(strItem_PanelPath, TUiResourceType.EPanel);

            MoudlePlay.LogicOffLineGame.SendCOutlineOnHookRewardsMsg1963();
            
            base.Open();
        }

        public override void Close()
        {
            // Because this is cleared here, OnClickConfirm must read the rewards before it calls
            // Close.
            MoudlePlay.LogicOffLineGame.aOffLineRewardInfo = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public void OnClickDetail()
        {
            if (MoudlePlay.LogicOffLineGame.aOffLineRewardInfo != null)
            {
                // The flag is cleared only when reward info exists, and the record window opens
                // either way.
                MoudlePlay.LogicOffLineGame.aOffLineRewardInfo.bIsHaveBless = false;
            }
            MoudlePlay.LogicOffLineGame.OffLineGameRecordLogic.Open();
        }

        public void OnClickConfirm()
        {
            List<UiGetMulit_ItemLogic.TheItemInfo> ltItems = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            COffLineRewardInfo _RewardInfo = MoudlePlay.LogicOffLineGame.aOffLineRewardInfo;
            if (_RewardInfo == null || _RewardInfo.ltRewards == null)
            {
                // With no info or no reward list the window stays open and nothing is shown.
                return;
            }
            // An empty list still opens the multi-item window, but with no entries.
            int nCount = _RewardInfo.ltRewards.Count;
            for (int i = 0; i < nCount; i++)
            {
                ItemNeed item = _RewardInfo.ltRewards[i];
                UiGetMulit_ItemLogic.TheItemInfo TheItem = new UiGetMulit_ItemLogic.TheItemInfo();
                TheItem.ItemID = item.nItemDataID;
                TheItem.num = item.nNumber;
                ltItems.Add(TheItem);
            }
            MoudlePlay.GetMulit_ItemLogic.Open(ltItems, 91203465, 90090206, null, null);
            // Close runs after the list is built and handed over, since it sets the reward info to
            // null.
            Close();
        }
    }
}
