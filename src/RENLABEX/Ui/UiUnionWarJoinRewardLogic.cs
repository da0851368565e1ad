/*
 * Backs the window that lists rewards for taking part in union war a number of times. On Open it
 * subscribes to the union war logic's reward event and builds ltRewards from the continuity
 * rewards in UnionWarConfigData. Each reward's state comes from the join count and the ids already
 * claimed. GetAward sends the claim request. When the reward event fires, the matching entry is
 * marked Got if the server list now holds it, and EventRewardStateRefresh passes the id on to the
 * view. Close drops the list and the view callback and unsubscribes.
 */
using System;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 军团战连续参加活动奖励
    /// </summary>
    public class UiUnionWarJoinRewardLogic : BomberUiLogicBase
    {
        private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_UnionFightAwardWindow.prefab";

        /// <summary>
        /// 奖励子界面资源名
        /// </summary>
        public const string strRewardPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/UnionFightAwardWindow_Model.prefab";

        /// <summary>
        /// 物品子界面资源名
        /// </summary>
        public const string strItemPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Built by InitRewardInfo on each Open and set to null on Close.
        /// </summary>
        public List<UnionWarJoinRewardInfo> ltRewards;

        /// <summary>
        /// 刷新状态
        /// </summary>
        public Action<int> EventRewardStateRefresh;

        /// <summary>
        /// 构建军团战参加奖励Ui 逻辑
        /// </summary>
        /// <param name="MoudlePlay"></param>
        public UiUnionWarJoinRewardLogic(RENLABEX.Game.CMoudlePlay MoudlePlay)
        {
            m_iMoudlePlay = MoudlePlay;
        }

        /// <summary>
        /// 界面逻辑操控
        /// </summary>
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 获取已参加军团战次数
        /// </summary>
        public int JoinNum
        {
            get
            {
                // Reads 0 while no display info has arrived.
                if (m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos != null)
                {
                    return m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.nJoinNum;
                }

                return 0;
            }
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // Reopening while showing closes first, so the list and the subscription are rebuilt.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strMainUi, TUiResourceType.EUi, false);
            AddNeedResources(strRewardPanleItem, TUiResourceType.EPanel, false);
            AddNeedResources(strItemPanleItem, TUiResourceType.EPanel, false);

            // Removing before adding keeps a single subscription even if Open runs twice without
            // Close.
            m_iMoudlePlay.LogicUnionWar.EventJoinRewardRefresh -= HandleRewardStateRefresh;
            m_iMoudlePlay.LogicUnionWar.EventJoinRewardRefresh += HandleRewardStateRefresh;
            InitRewardInfo();
            base.Open();
        }

        public override void Close()
        {
            ltRewards = null;
            EventRewardStateRefresh = null;
            m_iMoudlePlay.LogicUnionWar.EventJoinRewardRefresh -= HandleRewardStateRefresh;
            base.Close();
        }

        /// <summary>
        /// 奖励刷新
        /// </summary>
        /// <param name="nRewardId"></param>
        private void HandleRewardStateRefresh(int nRewardId)
        {
            // An entry only moves to Got when the server's claimed list contains the id. The view
            // is notified in every case, even when no entry matches.
            if (ltRewards != null)
            {
                var info = ltRewards.Find(p => p.nRewardId == nRewardId);

                if (info != null)
                {
                    var get_rewards = m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.ltGotJoinRewardIds;
                    if (get_rewards != null && get_rewards.Contains(nRewardId))
                    {
                        info.eRewardState = RENLABEX.Game.E_UnionWarRewardState.Got;
                    }
                }
            }

            if (EventRewardStateRefresh != null)
            {
                EventRewardStateRefresh(nRewardId);
            }
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="nRewardId"></param>
        public void GetAward(int nRewardId)
        {
            m_iMoudlePlay.LogicUnionWar.SendCGetUnionBattleRewardMsg2422(nRewardId);
        }

        /// <summary>
        /// 初始化奖励 Info
        /// </summary>
        private void InitRewardInfo()
        {
            // With no display info yet, the list is left as it was, which is null on a first open.
            if (m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos == null)
                return;

            var join_num = m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.nJoinNum;
            var get_rewards = m_iMoudlePlay.LogicUnionWar.UnionBattleDisplayInfos.ltGotJoinRewardIds;

            if (ltRewards == null)
            {
                ltRewards = new List<UnionWarJoinRewardInfo>();
            }
            else
            {
                ltRewards.Clear();
            }

            var all_rewards = RENLABEX.Data.UnionWarConfigData.GetData().GetContinuityReward();
            if (all_rewards != null)
            {
                UnionWarJoinRewardInfo info = null;
                // Each config key is both the join count the reward needs and its reward id. The
                // value is the reward's item list.
                foreach (var reward in all_rewards)
                {
                    var key = reward.Key;

                    info = new UnionWarJoinRewardInfo();
                    // Rewards needing more joins than have been done are Cant. Otherwise, claimed
                    // ids are Got and the rest are Can. Example: with 3 joins and claimed ids {2},
                    // key 5 is Cant, key 2 is Got and key 3 is Can.
                    var state = key > join_num ? RENLABEX.Game.E_UnionWarRewardState.Cant : (get_rewards != null && get_rewards.Contains(key) ? RENLABEX.Game.E_UnionWarRewardState.Got : RENLABEX.Game.E_UnionWarRewardState.Can);
                    info.SetUp(key, reward.Value, state);
                    ltRewards.Add(info);
                }
            }
        }
    }

    /// <summary>
    /// 军团战参加奖励信息
    /// </summary>
    public class UnionWarJoinRewardInfo
    {
        public int nRewardId;

        public string strTitle;

        public List<RENLABEX.Data.ItemNeed> ltItemNeeds;

        public RENLABEX.Game.E_UnionWarRewardState eRewardState;

        /// <summary>
        /// 设置奖励信息
        /// </summary>
        /// <param name="rewardId"></param>
        /// <param name="rewardItem"></param>
        public void SetUp(int rewardId, List<RENLABEX.Data.ItemNeed> rewardItem, RENLABEX.Game.E_UnionWarRewardState _eRewardState)
        {
            nRewardId = rewardId;
            eRewardState = _eRewardState;
            ltItemNeeds = rewardItem;
            // Reward 1 uses text 90175025. Every other id uses 90175026 formatted with the id.
            strTitle = rewardId == 1 ? CTools.GetTextByStrID(90175025) : CTools.GetTextByStrID(90175026, rewardId);
        }
    }
}
