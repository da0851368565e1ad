/*
 * Shows the lost ark settlement window for one reward message. Open(msg) keeps the message
 * readable through CurMsgInfo. OpenItemWnd turns its reward items into entries for the multi-item
 * popup. Close clears the message, closes the floor battle window if it is up and opens the small
 * map.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiRaidersLostArkResultLogic : BomberUiLogicBase
    {
        const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/ui_Treasure_SettlementWindow.prefab";
        public const string strItemUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/Treasure_Settlement_ListModel.prefab";
        CMoudlePlay m_iMoudlePlay;
        SRaidersLostArkRewardMsg2635 curMsgInfo;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public SRaidersLostArkRewardMsg2635 CurMsgInfo
        {
            get { return curMsgInfo; }
        }

        public UiRaidersLostArkResultLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing) { Close(); }

            AddNeedResources(strMainUi, TUiResourceType.EUi);
            AddNeedResources(strItemUi, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            curMsgInfo = null;
            RevertPanel();
            
            base.Close();
        }

        public void Open(SRaidersLostArkRewardMsg2635 msg)
        {
            // Close comes first because it clears curMsgInfo, so the new message is stored after
            // it.
            if (IsShowing) { Close(); }
            curMsgInfo = msg;
            Open();
        }
        
        /// <summary>
        /// Every OpenItemWnd call reuses this list and clears it at the start, so it holds only the
        /// latest message's rewards.
        /// </summary>
        List<UiGetMulit_ItemLogic.TheItemInfo> ltAwardItemInfos = new List<UiGetMulit_ItemLogic.TheItemInfo>();

        /// <summary>
        /// Precondition: a message stored by Open(msg), because the loop reads
        /// curMsgInfo.rewardItems directly. Each reward item becomes one entry with its model id
        /// and count, in message order.
        /// </summary>
        public void OpenItemWnd()
        {
            ltAwardItemInfos.Clear();
            for (int i = 0; i < curMsgInfo.rewardItems.Count; i++)
            {
                ItemInfo itemInfo = curMsgInfo.rewardItems[i];
                UiGetMulit_ItemLogic.TheItemInfo newItem = new UiGetMulit_ItemLogic.TheItemInfo();
                newItem.ItemID = itemInfo.itemModelId;
                newItem.num = itemInfo.itemNum;
                ltAwardItemInfos.Add(newItem);
            }

            MoudlePlay.GetMulit_ItemLogic.Open(ltAwardItemInfos, 91203465, 90090206); 
        }

        private void RevertPanel()
        {
            // The floor battle window may be absent or hidden; the small map opens in either case.
            if (m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkFightLogic != null && m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkFightLogic.IsShowing)
            {
                m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkFightLogic.Close();
            }
            m_iMoudlePlay.LogicRaidersLostArk.OpenSmallMap();
        }
	}
}
