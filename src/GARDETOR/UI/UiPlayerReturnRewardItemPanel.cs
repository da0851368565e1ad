/*
 * Fills one row of the returning-player reward list from a reward record. It sets the day title,
 * the days-left text, which state widget is visible, and the item slots. Clicking the claim button
 * hands the record's Id back to the callback supplied by the list owner, and that callback sends
 * the claim request. Release frees every item slot.
 */
using System;
using UnityEngine;

using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace GARDETOR.UI
{
    public class UiPlayerReturnRewardItemPanel : NGUIPanelBase
    {
        [SerializeField][Header("回归第n日")]
        UILabel m_uiTitleL;

        [SerializeField][Header("奖励物品")]
        UiCommonSmallItemPanel[] m_allTheRewardInfo;

        [SerializeField][Header("获取奖励按钮")]
        GameObject m_uiBtnGetReward;

        [SerializeField][Header("已领取")]
        GameObject m_uiBtnAlreadyGet;

        [SerializeField][Header("n日后领取")]
        UILabel m_uiCanRewardL;

        //--------------------------logic

        public CLogicOperateActivity.CReturnRewardInfo returnRewardInfo { private set; get; }

        /// <summary>
        /// Supplied by the owning list; it receives this row's reward Id when the claim button is
        /// clicked.
        /// </summary>
        private Action<int> EventGetReward;

        /// <summary>
        /// Safe to call again on a recycled row. It overwrites the stored record and callback, and
        /// it hides every slot first so items from an earlier record never stay visible.
        /// </summary>
        public void SetUI(CLogicOperateActivity.CReturnRewardInfo info, int currDay, Action<int> EventGetReward)
        {
            this.returnRewardInfo = info;
            this.EventGetReward = EventGetReward;
                
            if (m_uiTitleL != null)
            {
                m_uiTitleL.text = CTools.GetTextByStrID(90175700, info.Id);
            }

            if (m_uiCanRewardL != null)
            {
                // Days remaining before the reward opens: with Id 5 and currDay 2, the text
                // receives 3.
                m_uiCanRewardL.text = CTools.GetTextByStrID(90175701, info.Id - currDay);
            }

            // Each of the three states shows its own widget: the claim button for GOT, the claimed
            // marker for COMPLETE, and the wait label for NOT_COMPLETE.
            CTools.SetActive(m_uiBtnGetReward, info.State == CLogicOperateActivity.E_ReturnRewardState.GOT);
            CTools.SetActive(m_uiBtnAlreadyGet, info.State == CLogicOperateActivity.E_ReturnRewardState.COMPLETE);
            CTools.SetActive(m_uiCanRewardL.gameObject, info.State == CLogicOperateActivity.E_ReturnRewardState.NOT_COMPLETE);

            ToolsForUI.AddClickEvent(m_uiBtnGetReward, new UIEventListener.VoidDelegate(OnGetRewardBtnClick));

            for (int i = 0; i < m_allTheRewardInfo.Length; i++)
            {
                if (m_allTheRewardInfo[i] != null)
                {
                    m_allTheRewardInfo[i].gameObject.SetActive(false); 
                }
            }

            // Reward i goes into slot i, and the loop runs over the reward count. The slot array
            // therefore has to be at least as long as the reward list; a null slot just skips its
            // reward.
            for (int i = 0; i < info.LtItemReward.Count; i++)
            {
                if (m_allTheRewardInfo[i] == null)
                {
                    continue;
                }

                m_allTheRewardInfo[i].SetActive(true);
                m_allTheRewardInfo[i].UiLogic = this.UiLogic;
                m_allTheRewardInfo[i].Init();

                var itemInfo = info.LtItemReward[i];

                int nItemDataId = itemInfo.nItemDataID;
                int nItemPileCount = itemInfo.nNumber;

                // Dictionary indexer lookup, so every rewarded item ID has to exist in the item
                // table.
                var tempItemInfo = AData<ItemBaseData>.Dict[nItemDataId];

                m_allTheRewardInfo[i].SetNomalItemNums(E_WeightOrLevel.Weight, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, tempItemInfo, nItemPileCount);
                m_allTheRewardInfo[i].AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic, null, false);
            }
        }

        //————————————————————Event
        void OnGetRewardBtnClick(GameObject go)
        {
            if(EventGetReward != null)
            {
                EventGetReward(returnRewardInfo.Id);
            }
        }

        /// <summary>
        /// Releases every non-null slot, including slots hidden by the last SetUI.
        /// </summary>
        public override void Release()
        {
            for (int i = 0; i < m_allTheRewardInfo.Length; i++)
            {
                if (m_allTheRewardInfo[i] != null)
                {
                    m_allTheRewardInfo[i].Release();
                }
            }

            base.Release();
        }
    }
}
