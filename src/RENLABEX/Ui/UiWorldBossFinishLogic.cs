/*
 * Shows the world boss settlement window for one result and opens the MVP window as a child once
 * the main layout has loaded. The result must be handed in through Open(WorldBossFinishInfo). The
 * plain Open does nothing while no result is stored. The rank refresh event from the boss module
 * is passed on to the view while the window is open. Closing closes the MVP child, unsubscribes
 * and drops the stored result.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWorldBossFinishLogic : BomberUiLogicBase
    {

        #region 资源路径

        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/ui_WorldBoss_SettlementWindow.prefab";

        public const string const_StrRankModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/WorldBossSettlement_listmodel.prefab";

        #endregion

        #region 属性

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        // 请求排行榜消息
        public delegate void DelegateRefreshWorldBossRank(E_WorldBossRankType eType);

        public DelegateRefreshWorldBossRank EventRefreshWorldBossRank;

        #endregion

        #region 构造

        public UiWorldBossFinishLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #endregion

        #region 成员变量

        WorldBossFinishInfo aRewardInfo;

        public WorldBossFinishInfo RewardInfo { get { return aRewardInfo; } }

        #endregion

        #region 逻辑操作

        /// <summary>
        /// 打开这个界面。
        /// </summary>
        public void Open(WorldBossFinishInfo aInfo)
        {
            // Close also clears aRewardInfo, so the new result is stored only after an already
            // visible window has been closed.
            if (IsShowing)
            {
                Close();
            }

            aRewardInfo = aInfo;

            Open();
        }

        public override void Open()
        {
            // Without a result nothing is queued or subscribed, and base.Open is skipped, so the
            // window stays closed.
            if (RewardInfo == null)
            {
                return;
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);

            AddNeedResources(const_StrRankModelPath, TUiResourceType.EPanel, false);

            // Removed again in Close, so rank refreshes are passed on only while the window is
            // open.
            MoudlePlay.LogicWorldBoss.EventRefreshWorldBossRank += new CLogicWorldBoss.DelegateRefreshWorldBossRank(RefreshWorldBossRank);
            base.Open();
        }

        private void RefreshWorldBossRank(E_WorldBossRankType eType)
        {
            if (EventRefreshWorldBossRank != null)
            {
                EventRefreshWorldBossRank(eType);
            }
        }

        /// <summary>
        /// Created the first time the layout finishes loading and reused on later openings.
        /// </summary>
        UiWorldBossFinishMvpLogic m_uiWorldBossMvpLogic = null;
        public override void DesignerLoadFinish()
        {
            if (m_uiWorldBossMvpLogic == null)
            {
                m_uiWorldBossMvpLogic = new UiWorldBossFinishMvpLogic(MoudlePlay);
            }
            // Receives the same result object as this window, so both show identical data.
            m_uiWorldBossMvpLogic.Open(aRewardInfo);

            base.DesignerLoadFinish();
        }

        #endregion

        #region 按钮事件
        /// <summary>
        /// 打开奖励详细展示界面。
        /// </summary>
        public void OpenAwardDetails()
        {
            // Opens the item detail popup only when there is at least one award; a null or empty
            // list does nothing.
            if (aRewardInfo != null && aRewardInfo.ltAward != null &&
                aRewardInfo.ltAward.Count > 0)
            {
                // The awards are copied into a new list, so the popup cannot alter the stored
                // result's list.
                MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90161387), new System.Collections.Generic.List<UiGetMulit_ItemLogic.TheItemInfo>(aRewardInfo.ltAward),
                    null, 90161498);
            }
        }

        public void SendRankParam(E_WorldBossRankType eType)
        {
            MoudlePlay.LogicWorldBoss.SendWorldBossRankInfo(eType);
        }


        /// <summary>
        /// 点击按钮时候
        /// </summary>
        public void OnClickLeader()
        {
            MoudlePlay.LogicWorldBoss.LeaderWorldBossCombat();
            // Closing after leaving the combat also clears the result and the subscription.
            Close();
        }

        /// <summary>
        /// 关闭。
        /// </summary>
        public override void Close()
        {
            // The child is closed only if it was created and is showing; otherwise nothing needs
            // closing.
            if (m_uiWorldBossMvpLogic != null)
            {
                if (m_uiWorldBossMvpLogic.IsShowing)
                {
                    m_uiWorldBossMvpLogic.Close();
                }
            }
            MoudlePlay.LogicWorldBoss.EventRefreshWorldBossRank -= new CLogicWorldBoss.DelegateRefreshWorldBossRank(RefreshWorldBossRank);
            aRewardInfo = null;
            base.Close();
        }

        /// <summary>
        /// Returning false keeps the back action from dismissing the settlement window.
        /// </summary>
        public override bool BackCanCloseUI()
        {
            return false;
        }
        #endregion
    }
}
