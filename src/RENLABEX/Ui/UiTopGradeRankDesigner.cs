/*
 * Drives the top-grade ranking window: it fills two description lines, a stored-experience count,
 * a title label and two reward tables from game config and the top-grade logic, and shows at most
 * five ranked players. Init subscribes to the logic's rank-list and function-info events, and
 * Release must remove the same handlers and stop the repeating timer keyed by updateTimeCallObj.
 * ShowFinished first draws whatever is cached, then asks for the top-five list, whose arrival runs
 * RefreshRankList again. RefreshInfo reruns on a self-rearming timer, while reward states are
 * redrawn only on function-info updates.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTopGradeRankDesigner : NGUIDesignerBase
    {
        #region BomberUiDesignerObjEditor
        [SerializeField]
		[Tooltip("描述1")]
		private UILabel descLineLabel1;
		[SerializeField]
		[Tooltip("描述2")]
		private UILabel descLineLabel2;
		[SerializeField]
		[Tooltip("满级经验储存数量")]
		private UILabel fullLevelExpNum;
		[SerializeField]
		[Tooltip("排名Table")]
		private UITable ranktable;
		[Header("领奖部分")]
		[SerializeField]
		[Tooltip("巅峰前五的称号奖励")]
		private UILabel topRankTitleLabel;
		[SerializeField]
		[Tooltip("巅峰排名奖励未满足")]
		private GameObject topRankRewardsUnmet;
		[SerializeField]
		[Tooltip("巅峰排名奖励可领取")]
		private GameObject topRankRewardsCanGet;
		[SerializeField]
		[Tooltip("巅峰排名奖励已领取")]
		private GameObject topRankRewardsGot;
		[SerializeField]
		[Tooltip("巅峰排名奖励Table")]
		private UITable topRankRewardsTable;
		[SerializeField]
		[Tooltip("满级奖励未满足")]
		private GameObject topLevelRewardsUnmet;
		[SerializeField]
		[Tooltip("满级奖励可领取")]
		private GameObject topLevelRewardsCanGet;
		[SerializeField]
		[Tooltip("满级奖励已领取")]
		private GameObject topLevelRewardsGot;
		[SerializeField]
		[Tooltip("满级奖励Table")]
		private UITable topLevelRewardsTable;
        #endregion

        #region DynamicTable
        /// <summary>
        /// Pool of row items parented under ranktable; RefreshRankList sizes it and Release clears
        /// it and drops the reference.
        /// </summary>
        private DynamicTable<UiTopGradeRankItem> topGradeRankItems;
        #endregion
        
        /// <summary>
        /// Set by the cast in Init; every other method dereferences it, so they all assume Init ran
        /// and UiLogic really is a UiTopGradeRankLogic.
        /// </summary>
        private UiTopGradeRankLogic m_logic;

        /// <summary>
        /// Reward panel lists act as "already built" flags: once one is non-empty, RefreshInfo
        /// skips cloning for its guarded table, so the minute timer does not add duplicates.
        /// </summary>
        private List<UiItemCommonPanel> rankRewardPanels = new List<UiItemCommonPanel>();

        private List<UiItemCommonPanel> levelRewardPanels = new List<UiItemCommonPanel>();

        /// <summary>
        /// Key object for TimeCallBack; the same instance is used to re-arm the callback and, in
        /// Release, to stop every callback registered under it.
        /// </summary>
        private object updateTimeCallObj = new object();

        public override void Init()
        {
            m_logic = UiLogic as UiTopGradeRankLogic;

            #region DynamicTableInit
            topGradeRankItems = new DynamicTable<UiTopGradeRankItem>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/TopRanking_listmodel.prefab", ranktable.transform);
            #endregion

            // Paired with the removals in Release; if only one side is kept, the logic keeps
            // calling into a released panel or a handler gets added twice.
            m_logic.MoudlePlay.TopGradeLogic.OnRankListUpdate += RefreshRankList;
            m_logic.MoudlePlay.TopGradeLogic.OnFunctionInfoUpdate += RefreshRewardState;

            base.Init();
        }

        public override void ShowFinished()
        {
            RefreshInfo();
            RefreshRewardState();
            RefreshRankList();
            // Cached data was drawn just above so the window is not blank; the response to this
            // request redraws the rows through OnRankListUpdate.
            m_logic.MoudlePlay.TopGradeLogic.RequireRankList(CLogicTopGrade.RankListReqType.Top5);

            TimeCallBack.BeginForNormalCallBack(updateTimeCallObj, 60, UpdateMinuteRefreshInfo);
            base.ShowFinished();
        }

        /// <summary>
        /// Each run refreshes the time-dependent text and then registers itself again, so the
        /// refresh keeps repeating until Release stops updateTimeCallObj.
        /// </summary>
        void UpdateMinuteRefreshInfo(object iTarget)
        {
            RefreshInfo();
            TimeCallBack.BeginForNormalCallBack(updateTimeCallObj, 60, UpdateMinuteRefreshInfo);
        }

        private void RefreshInfo()
        {
            #region 描述部分
            // Before the top-level function opens, line one shows the member count against 100 and
            // line two shows the time until auto start, but only once someone is ranked; after it
            // opens, line two is blanked.
            if (!m_logic.MoudlePlay.TopGradeLogic.TopLevelFuncOpened)
            {
                if (descLineLabel1 != null)
                {
                    descLineLabel1.text = CTools.GetTextByStrID(90098170, m_logic.MoudlePlay.TopGradeLogic.RankMemberCount, 100);
                }
                if (descLineLabel2 != null)
                {
                    if (m_logic.MoudlePlay.TopGradeLogic.RankMemberCount > 0)
                    {
                        TimeSpan startSpan = m_logic.MoudlePlay.TopGradeLogic.GetAutoStartTime();
                        string days;
                        string hours;
                        string minutes;
                        // For example, a start span of 2 days 3 hours 5 minutes yields the day
                        // text from 2, hours "03" and minutes "05"; seconds are dropped.
                        ParseTimeSpanStr(startSpan, out days, out hours, out minutes);
                        descLineLabel2.text = CTools.GetTextByStrID(90098171, days, hours, minutes);
                    }
                    else
                    {
                        descLineLabel2.text = string.Empty;
                    }
                }
            }
            else
            {
                if (descLineLabel1 != null)
                {
                    descLineLabel1.text = CTools.GetTextByStrID(90098172);
                }

                if (descLineLabel2 != null)
                {
                    descLineLabel2.text = string.Empty;
                }
            }
            #endregion

            #region 满级经验标签
            if (fullLevelExpNum != null)
            {
                if (m_logic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
                {
                    // Shows experience above the current level's threshold, e.g. RoleExp 1500 with
                    // a level threshold of 1000 gives "500"; negatives and max-level players show
                    // "0".
                    int lastExp = m_logic.MoudlePlay.RoleInfo.RoleExp - PlayerLevelData.GetExpByLevel(m_logic.MoudlePlay.RoleInfo.RoleLevel);
                    fullLevelExpNum.text = lastExp < 0 ? "0" : lastExp.ToString();
                }
                else
                {
                    fullLevelExpNum.text = "0";
                }
            }
            #endregion

            #region 巅峰前五奖励标题
            if (topRankTitleLabel != null)
            {
                int titleEquipID;
                // The config string holds a title ID; if it does not parse or has no TitleData
                // entry, the label is blanked instead of left stale.
                if (int.TryParse(GameConfigData.Get().peakrank_first_five, out titleEquipID))
                {
                    TitleData titleData;
                    if (TitleData.Dict.TryGetValue(titleEquipID, out titleData))
                    {
                        // title_name is itself a numeric text ID and is resolved through the
                        // localized text lookup.
                        topRankTitleLabel.text = CTools.GetTextByStrID(int.Parse(titleData.title_name));
                    }
                    else
                    {
                        topRankTitleLabel.text = string.Empty;
                    }
                }
                else
                {
                    topRankTitleLabel.text = string.Empty;
                }
            }
            #endregion

            #region 满级奖励
            // Built only while the guard list is empty, so the cloning happens on the first
            // refresh and later timer refreshes skip it.
            if (topLevelRewardsTable != null && rankRewardPanels.Count == 0)
            {
                ItemNeed[] rewards = GameConfigData.Get().level60_rewards;
                for (int i = 0; i < rewards.Length; i++)
                {
                    GameObject cloned = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/TopRankingWindow_RewardModel.prefab", topLevelRewardsTable.transform);
                    // A clone lacking UiItemCommonPanel is removed at once, so the table holds
                    // only usable reward cells.
                    UiItemCommonPanel panel = cloned.GetComponent(typeof(UiItemCommonPanel)) as UiItemCommonPanel;
                    if (panel != null)
                    {
                        panel.SetLogic(UiLogic);
                        // The shown amount goes through GetItemStandardValue with
                        // E_WeightOrLevel.Level rather than using nNumber directly.
                        panel.Setup(rewards[i].nItemDataID, m_logic.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Level, rewards[i].nItemDataID, rewards[i].nNumber), false, true);
                        panel.transform.localScale = Vector3.one;
                        panel.EventOnSelected += OnClickSelectedItem;
                        rankRewardPanels.Add(panel);
                    }
                    else
                    {
                        UiLogic.RemovePanel(cloned);
                    }
                }
                // Repositioning once after all clones are added lays the table out in a single
                // pass.
                topLevelRewardsTable.Reposition();
            }
            #endregion

            #region 巅峰前五奖励
            if (topRankRewardsTable != null && levelRewardPanels.Count == 0)
            {
                ItemNeed[] rewards = GameConfigData.Get().peakrank_rewards;
                for (int i = 0; i < rewards.Length; i++)
                {
                    GameObject cloned = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_TopRankingWindow/TopRankingWindow_RewardModel.prefab", topRankRewardsTable.transform);
                    UiItemCommonPanel panel = cloned.GetComponent(typeof(UiItemCommonPanel)) as UiItemCommonPanel;
                    if (panel != null)
                    {
                        panel.SetLogic(UiLogic);
                        panel.Setup(rewards[i].nItemDataID, m_logic.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Level, rewards[i].nItemDataID, rewards[i].nNumber), false, true);
                        panel.transform.localScale = Vector3.one;
                        panel.EventOnSelected += OnClickSelectedItem;
                        levelRewardPanels.Add(panel);
                    }
                    else
                    {
                        UiLogic.RemovePanel(cloned);
                    }
                }
                topRankRewardsTable.Reposition();
            }
            #endregion
        }

        /// <summary>
        /// For each reward, the rank one and the level one, the three state objects are toggled so
        /// only the one matching the logic's state is active; a state matching none of the three
        /// hides all of them. It then closes the window when RankFuncState is false, so a
        /// function-info update can dismiss an open window.
        /// </summary>
        private void RefreshRewardState()
        {
            if (topRankRewardsUnmet != null)
            {
                topRankRewardsUnmet.SetActive(m_logic.MoudlePlay.TopGradeLogic.RankRewardState == CLogicTopGrade.TopGradeRewardState.unmetCondition);
            }
            if (topRankRewardsCanGet != null)
            {
                topRankRewardsCanGet.SetActive(m_logic.MoudlePlay.TopGradeLogic.RankRewardState == CLogicTopGrade.TopGradeRewardState.CanGet);
            }
            if (topRankRewardsGot != null)
            {
                topRankRewardsGot.SetActive(m_logic.MoudlePlay.TopGradeLogic.RankRewardState == CLogicTopGrade.TopGradeRewardState.alreadyGot);
            }
            if (topLevelRewardsUnmet != null)
            {
                topLevelRewardsUnmet.SetActive(m_logic.MoudlePlay.TopGradeLogic.TopLevelRewardState == CLogicTopGrade.TopGradeRewardState.unmetCondition);
            }
            if (topLevelRewardsCanGet != null)
            {
                topLevelRewardsCanGet.SetActive(m_logic.MoudlePlay.TopGradeLogic.TopLevelRewardState == CLogicTopGrade.TopGradeRewardState.CanGet);
            }
            if (topLevelRewardsGot != null)
            {
                topLevelRewardsGot.SetActive(m_logic.MoudlePlay.TopGradeLogic.TopLevelRewardState == CLogicTopGrade.TopGradeRewardState.alreadyGot);
            }

            if (!m_logic.MoudlePlay.TopGradeLogic.RankFuncState)
            {
                m_logic.Close();
            }
        }

        public override void Release()
        {
            #region DynamicTableRelease
            if (topGradeRankItems != null)
            {
                topGradeRankItems.Clear();
                topGradeRankItems = null;
            }
            #endregion

            // Must mirror the subscriptions in Init exactly so no handler outlives the panel.
            m_logic.MoudlePlay.TopGradeLogic.OnRankListUpdate -= RefreshRankList;
            m_logic.MoudlePlay.TopGradeLogic.OnFunctionInfoUpdate -= RefreshRewardState;

            // Stops the self-rearming minute refresh; without this UpdateMinuteRefreshInfo would
            // keep firing after release.
            TimeCallBack.StopAllSelf(updateTimeCallObj);
            base.Release();
        }

        private void RefreshRankList()
        {
            // Uses only the logic's cached list; the fresh data comes from the request made in
            // ShowFinished.
            TopGradeRankInfo[] recents = m_logic.MoudlePlay.TopGradeLogic.GetCachedTopRankList();

            // Caps rows at five: a cached list of 8 entries shows 5 rows, one of 3 shows 3.
            topGradeRankItems.Resize(recents.Length <= 5 ? recents.Length : 5, true);
            for (int i = 0; i < topGradeRankItems.Count; i++)
            {
                // The handler is removed before it is added, so reused items hold it once; which
                // items are reset is decided by Resize(…, true).
                topGradeRankItems[i].OnClickEvent -= OnClickRankItem;
                topGradeRankItems[i].OnClickEvent += OnClickRankItem;
                topGradeRankItems[i].SetItem(recents[i]);
            }

            if (ranktable != null)
            {
                ranktable.Reposition();
            }
        }

        /// <summary>
        /// Clicking one's own row does nothing; any other row opens the social menu for that
        /// account.
        /// </summary>
        private void OnClickRankItem(TopGradeRankInfo info)
        {
            if (info.accId != m_logic.MoudlePlay.RoleInfo.RoleId)
            {
                m_logic.MoudlePlay.SocialLogic.OpenMenuList(info.accId, false);
            }
        }

        private void OnClickSelectedItem(UiItemCommonPanel panel)
        {
            // Forwards the item metadata of the clicked reward cell to the logic.
            m_logic.OnClickItem(panel.CellData.Meta);
        }

        #region BomberUiMethodEditor
        [BomberUiMethodEditor]
		private void OnClickClose()
		{
		    UiLogic.Close();
		}

		[BomberUiMethodEditor]
		private void OnClickRankDetail()
		{
		    m_logic.ShowDetail();
		}

		[BomberUiMethodEditor]
		private void OnClickGetReward()
		{
		    // Only sends the request; the visible button state changes when RefreshRewardState
		    // runs on a later function-info update.
		    m_logic.MoudlePlay.TopGradeLogic.RequireGetAward(CLogicTopGrade.RewardReqType.getTopRankReward);
		}

		[BomberUiMethodEditor]
		private void OnClickGetFullLevelReward()
		{
		    m_logic.MoudlePlay.TopGradeLogic.RequireGetAward(CLogicTopGrade.RewardReqType.getFullLevelReward);
		}

		[BomberUiMethodEditor]
		private void OnClickTips()
		{
		    m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.TopGrade_Rank);
		}
        #endregion

        /// <summary>
        /// Builds three text pieces, each empty when its leading units are zero; once a larger unit
        /// is present the smaller ones are zero-padded. E.g. 1 day 3 h 5 min gives days from 1,
        /// "03", "05"; 0 days 4 h 7 min gives empty days, "4", "07"; 7 min gives only "7"; under a
        /// minute gives all three empty.
        /// </summary>
        private void ParseTimeSpanStr(TimeSpan span, out string days, out string hours, out string minutes)
        {
            days = string.Empty;
            hours = string.Empty;
            minutes = string.Empty;
            if (span.Days > 0)
            {
                days = CTools.GetTextByStrID(90090409, span.Days);
            }
            if (span.Hours > 0 || span.Days > 0)
            {
                hours = CTools.GetTextByStrID(90090410, span.Days > 0 ? span.Hours.ToString().PadLeft(2, '0') : span.Hours.ToString());
            }
            if (span.Minutes > 0 || span.Hours > 0 || span.Days > 0)
            {
                minutes = CTools.GetTextByStrID(90090411, span.Days > 0 || span.Hours > 0 ? span.Minutes.ToString().PadLeft(2, '0') : span.Minutes.ToString());
            }
        }
    }
}
