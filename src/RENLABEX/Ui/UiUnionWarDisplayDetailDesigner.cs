/*
 * Fills the union war detail panel from the display info held by its logic object and sends its
 * button clicks back to that logic. Init subscribes to the logic's refresh event and to the medal
 * red-point event, and Release removes those subscriptions. ShowFinished and each refresh event
 * run SetUp, which looks up the current season record and then fills the right-hand text, the
 * battle-type banner and the rank area, in that order. The season state and season record fetched
 * in SetUp are kept in fields so the later steps can read them. The rank area is replaced by an
 * opening condition when the union is not in battle and below the configured level.
 */
namespace RENLABEX.Ui
{
    using System;
    using UnityEngine;

    public class UiUnionWarDisplayDetailDesigner : NGUIDesignerBase
    {
        [Header("未开启排位赛"), Tooltip("未开启排位赛Root"), SerializeField]
        private GameObject m_objNotOpenRankRoot;
        [SerializeField, Tooltip("开启条件")]
        private UILabel m_labelOpenCondition;
        [SerializeField, Tooltip("排位段位Root"), Header("排位段位")]
        private GameObject m_objRankRoot;
        [Tooltip("排位图标上面字的Root"), SerializeField]
        private GameObject m_objRankTitleRoot;
        [SerializeField, Tooltip("排位图标上面的字")]
        private UILabel m_uiRankingTitleLabel;
        [SerializeField, Header("段位名字")]
        private UISprite m_uiStageName;
        [Header("段位背景"), SerializeField]
        private UISprite m_uiStageBG;
        [Header("段位图标"), SerializeField]
        private UITexture m_uiStageIcon;
        [Tooltip("当前排名（数字）"), SerializeField]
        private UILabel m_uiCurrentRanking;
        [SerializeField, Tooltip("查看排名按钮")]
        private GameObject m_objRankDetail;
        [SerializeField, Tooltip("段位积分")]
        private UILabel m_uiRankTotalPoints;
        [SerializeField, Tooltip("赛制类型"), Header("右侧信息")]
        private UITexture m_uiBattleType;
        [SerializeField, Tooltip("己方公会名")]
        private UILabel m_uiSelfUnionName;
        [SerializeField, Tooltip("敌方公会名")]
        private UILabel m_uiEnemyUnionName;
        [SerializeField, Tooltip("未参赛提示 -- 如果没有空着")]
        private UILabel m_uiNoBattleLabel;
        [SerializeField, Tooltip("时段开启时间")]
        private UILabel m_uiOpenTime;
        [Tooltip("new-赛季区间时间"), SerializeField]
        private UILabel m_uiSeasonTimeLabel;
        [Tooltip("前往战场按钮"), SerializeField, Header("按钮")]
        private GameObject m_objEnterBattle;
        [Tooltip("前往战场按钮--不能点击状态"), SerializeField]
        private GameObject m_objEnterBattleGray;
        [Tooltip("赛季奖励"), SerializeField]
        private GameObject m_objSeasonAward;
        [Tooltip("战绩按钮"), SerializeField]
        private GameObject m_objBattleRecord;
        [SerializeField, Tooltip("对阵表")]
        private GameObject m_objVsRecord;
        [Tooltip("关闭按钮"), SerializeField]
        private GameObject m_objColseCollider;
        [SerializeField, Tooltip("规则按钮")]
        private GameObject m_objBtnRule;
        [SerializeField, Tooltip("连战奖励")]
        private GameObject m_objJoinReward;
        [Tooltip("徽章红点"), SerializeField]
        private GameObject m_objMedalRedPoint;
        /// <summary>
        /// Result of casting the base UI logic; it stays null when the base logic is of another
        /// type, and then no events are subscribed and ShowFinished skips SetUp.
        /// </summary>
        private UiUnionWarDisplayDetailsLogic m_iUiLogic;
        /// <summary>
        /// Season record for the id found in SetUp; it is only replaced when that id exists in the
        /// table, so a missing id leaves the previous record, or null, in place.
        /// </summary>
        private RENLABEX.Data.UnionWarSeasonConfigData curSeasonData;
        /// <summary>
        /// Season state filled by reference in SetUp; it starts at -1, so before the first SetUp
        /// neither the state-1 nor the state-2 branch runs.
        /// </summary>
        private int curSesonState = -1;

        public override void Init()
        {
            this.m_iUiLogic = base.UiLogic as UiUnionWarDisplayDetailsLogic;
            if (this.m_iUiLogic != null)
            {
                // Release removes a delegate built from the same target and method; such delegates
                // compare equal, so the removal matches this subscription.
                this.m_iUiLogic.EventRefreshUnionBattleDisplayInfo += new UiUnionWarDisplayDetailsLogic.DelegateRefreshUnionBattleDisplayInfo(this.OnRefreshUnionBattleDisplayInfo);
                if (this.m_iUiLogic.MoudlePlay.LogicUnionMedal != null)
                {
                    // Apply the current red-point state at once rather than waiting for the first
                    // event.
                    this.ShowMedalRedPoint(this.m_iUiLogic.MoudlePlay.LogicUnionMedal.BShowRedPoint);
                    this.m_iUiLogic.MoudlePlay.LogicUnionMedal.OnRefreshMedalRedPoint += new Action(this.OnRefreshMedalRedPoint);
                }
            }
            // Click handlers are registered whether or not the logic cast succeeded.
            ToolsForUI.AddClickEvent(this.m_objEnterBattle, new UIEventListener.VoidDelegate(this.OnClickEnterBattle));
            ToolsForUI.AddClickEvent(this.m_objSeasonAward, new UIEventListener.VoidDelegate(this.OnClickSeasonAward));
            ToolsForUI.AddClickEvent(this.m_objBattleRecord, new UIEventListener.VoidDelegate(this.OnClickBattleRecord));
            ToolsForUI.AddClickEvent(this.m_objVsRecord, new UIEventListener.VoidDelegate(this.OnClickVsRecord));
            ToolsForUI.AddClickEvent(this.m_objColseCollider, new UIEventListener.VoidDelegate(this.OnClickColseCollider));
            ToolsForUI.AddClickEvent(this.m_objBtnRule, new UIEventListener.VoidDelegate(this.OnClickBtnRule));
            ToolsForUI.AddClickEvent(this.m_objJoinReward, new UIEventListener.VoidDelegate(this.OnClickJoinReward));
            ToolsForUI.AddClickEvent(this.m_objRankDetail, new UIEventListener.VoidDelegate(this.OnClickRankDetail));
            // The enemy union name label also works as a button that opens that union's info.
            if (this.m_uiEnemyUnionName != null)
            {
                ToolsForUI.AddClickEvent(this.m_uiEnemyUnionName.gameObject, new UIEventListener.VoidDelegate(this.OnClickUnionForDetail));
            }
            base.Init();
        }

        private void OnClickUnionForDetail(GameObject go)
        {
            // An enemy id of 0 is treated as no opponent, so the click does nothing then.
            if (((this.m_iUiLogic != null) && (this.m_iUiLogic.UnionBattleDisplayInfos != null)) && (this.m_iUiLogic.UnionBattleDisplayInfos.EnemyUnionId != 0))
            {
                this.m_iUiLogic.MoudlePlay.UnionWarVisitOtherUnionLogic.OpenOtherUnionInfoById(this.m_iUiLogic.UnionBattleDisplayInfos.EnemyUnionId);
            }
        }

        public override void Release()
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.EventRefreshUnionBattleDisplayInfo -= new UiUnionWarDisplayDetailsLogic.DelegateRefreshUnionBattleDisplayInfo(this.OnRefreshUnionBattleDisplayInfo);
                if (this.m_iUiLogic.MoudlePlay.LogicUnionMedal != null)
                {
                    this.m_iUiLogic.MoudlePlay.LogicUnionMedal.OnRefreshMedalRedPoint -= new Action(this.OnRefreshMedalRedPoint);
                }
            }
            // Stops every timer callback registered with this designer as owner, so none fire
            // after release.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public override void ShowFinished()
        {
            if (this.m_iUiLogic != null)
            {
                // SetUp uses the logic without checking it for null, hence the guard here.
                this.SetUp();
            }
            base.ShowFinished();
        }

        private void OnRefreshUnionBattleDisplayInfo(CUnionBattleDisplayInfo infos)
        {
            // The event argument is ignored; SetUp reads the display info straight from the logic.
            this.SetUp();
        }

        private void SetUp()
        {
            // Nothing is drawn until both the display info and its rank list exist; the later
            // steps rely on both being non-null, and SetRankInfo calls Find on the list.
            if ((this.m_iUiLogic.UnionBattleDisplayInfos == null) || (this.m_iUiLogic.UnionBattleDisplayInfos.RankInfoList == null))
            {
                return;
            }
            int seasonId = -1;
            // Fills both the season id and the state field by reference; the id starts at -1, so a
            // call that leaves it unchanged finds no season record.
            this.m_iUiLogic.MoudlePlay.LogicUnionWar.GetCurUnionWarSesaonID(ref seasonId, ref this.curSesonState);
            if (RENLABEX.Data.UnionWarSeasonConfigData.Dict.ContainsKey(seasonId))
            {
                this.curSeasonData = RENLABEX.Data.UnionWarSeasonConfigData.Dict[seasonId];
            }
            // Order matters: InitRightUi and SetBattleType read the season fields set just above,
            // and SetStage stops timers and resets the rank area last.
            this.InitRightUi();
            this.SetBattleType();
            this.SetStage();
        }

        private void SetBattleType()
        {
            if ((this.m_uiBattleType != null) && (this.curSeasonData != null))
            {
                int textureId = 0;
                // In season state 2 the banner comes from the season record whatever the battle
                // type.
                if (this.curSesonState == 2)
                {
                    textureId = this.curSeasonData.maintitle_pic_rest;
                }
                else
                {
                    // In any other state the banner is chosen by battle type: Normal uses a fixed
                    // texture id, Rank, Upgrade and Protected use per-season ids, and None keeps
                    // 0.
                    switch (this.m_iUiLogic.UnionBattleDisplayInfos.BattleType)
                    {
                        case UnionBattleType.None:
                            break;

                        case UnionBattleType.Normal:
                            textureId = 91203990;
                            break;

                        case UnionBattleType.Rank:
                            textureId = this.curSeasonData.maintitle_pic_rank;
                            break;

                        case UnionBattleType.Upgrade:
                            textureId = this.curSeasonData.maintitle_pic_upgrade;
                            break;

                        case UnionBattleType.Protected:
                            textureId = this.curSeasonData.maintitle_pic_protect;
                            break;
                    }
                }
                this.SetTexture(this.m_uiBattleType, textureId, false);
            }
        }

        private void InitRightUi()
        {
            // An empty enemy name means no opponent is assigned; this flag drives both the name
            // labels and the Normal in-champion text.
            bool flag = string.IsNullOrEmpty(this.m_iUiLogic.UnionBattleDisplayInfos.EnemyUnionName);
            this.SetOpenBattleUi(!flag);
            // Only states 2 and 1 change the time labels; any other state leaves them as they
            // were.
            if (this.curSesonState == 2)
            {
                this.SetOpenTimeLabl(CTools.GetTextByStrID(90162444));
                if (this.curSeasonData != null)
                {
                    RENLABEX.Data.UnionWarSeasonConfigData data = null;
                    // State 2 shows the begin date of the following season, found at the current
                    // season id plus one; if that id is absent the season time label is left
                    // unchanged.
                    if (RENLABEX.Data.UnionWarSeasonConfigData.Dict.ContainsKey(this.curSeasonData.iId + 1))
                    {
                        data = RENLABEX.Data.UnionWarSeasonConfigData.Dict[this.curSeasonData.iId + 1];
                        // DateTime.Parse throws on text it cannot read as a date, so season_begin
                        // and season_end must hold parsable dates.
                        DateTime time = DateTime.Parse(data.season_begin);
                        this.SetLabelText(this.m_uiSeasonTimeLabel, CTools.GetTextByStrID(90162445, new object[] { time.Year, time.Month, time.Day }));
                    }
                }
            }
            else if (this.curSesonState == 1)
            {
                if (this.curSeasonData != null)
                {
                    DateTime time2 = DateTime.Parse(this.curSeasonData.season_begin);
                    DateTime time3 = DateTime.Parse(this.curSeasonData.season_end);
                    // State 1 shows the current season's span as the begin year and month followed
                    // by the end year and month.
                    this.SetLabelText(this.m_uiSeasonTimeLabel, CTools.GetTextByStrID(90162443, new object[] { time2.Year, time2.Month, time3.Year, time3.Month }));
                }
                // Each listed display state sets its own text and returns; unlisted states fall
                // through to the default text below.
                switch (this.m_iUiLogic.UnionBattleDisplayInfos.DisplayState)
                {
                    case RENLABEX.Game.E_UnionWarDisplayState.WaitEnter:
                        this.SetOpenTimeLabl(CTools.GetTextByStrID(90160961));
                        return;

                    case RENLABEX.Game.E_UnionWarDisplayState.InChampion:
                    {
                        UnionBattleType battleType = this.m_iUiLogic.UnionBattleDisplayInfos.BattleType;
                        // For Normal battles the text depends on whether an opponent exists; Rank,
                        // Upgrade and Protected share the with-opponent text, and any other type,
                        // such as None, leaves the label unchanged.
                        if (battleType == UnionBattleType.Normal)
                        {
                            if (flag)
                            {
                                this.SetOpenTimeLabl(CTools.GetTextByStrID(90099672));
                                return;
                            }
                            this.SetOpenTimeLabl(CTools.GetTextByStrID(90099671));
                            return;
                        }
                        if ((battleType != UnionBattleType.Rank) && (battleType != UnionBattleType.Upgrade) && (battleType != UnionBattleType.Protected))
                        {
                            return;
                        }
                        this.SetOpenTimeLabl(CTools.GetTextByStrID(90099671));
                        return;
                    }
                    case RENLABEX.Game.E_UnionWarDisplayState.Finish:
                        this.SetOpenTimeLabl(CTools.GetTextByStrID(90160959));
                        return;

                    case RENLABEX.Game.E_UnionWarDisplayState.DrawFinish:
                        this.SetOpenTimeLabl(CTools.GetTextByStrID(90161841));
                        return;

                    case RENLABEX.Game.E_UnionWarDisplayState.NoInBattle:
                        this.SetOpenTimeLabl(CTools.GetTextByStrID(90161875));
                        return;

                    case RENLABEX.Game.E_UnionWarDisplayState.CompetitionEnd:
                        this.SetOpenTimeLabl(CTools.GetTextByStrID(90161876));
                        return;
                }
                // Reached only for display states that have no case above.
                this.SetOpenTimeLabl(CTools.GetTextByStrID(90099671));
            }
        }

        private void SetStage()
        {
            // Hide every rank element and clear the title first, so nothing from a previous
            // refresh stays visible when a branch below sets only part of the area.
            CommonDesigner.SetObjectVisable(this.m_objNotOpenRankRoot, false);
            CommonDesigner.SetObjectVisable(this.m_objRankRoot, false);
            CommonDesigner.SetObjectVisable(this.m_objRankTitleRoot, false);
            this.SetTitleLabel(string.Empty);
            // Any timer running for this designer is cancelled on each refresh.
            TimeCallBack.StopAllSelf(this);
            // Level gate: when not in battle and the union level is below unionLevelLimit, only
            // the not-open root is shown, with the current and required level; for example, level
            // 3 with a limit of 5 shows 3 and 5 and skips the rank info.
            if ((this.m_iUiLogic.UnionBattleDisplayInfos.DisplayState == RENLABEX.Game.E_UnionWarDisplayState.NoInBattle) && (this.m_iUiLogic.UnionBattleDisplayInfos.CurrUnionLevel < RENLABEX.Data.UnionWarConfigData.GetData().unionLevelLimit))
            {
                CommonDesigner.SetObjectVisable(this.m_objNotOpenRankRoot, true);
                this.SetLabelText(this.m_labelOpenCondition, CTools.GetTextByStrID(90100614, new object[] { this.m_iUiLogic.UnionBattleDisplayInfos.CurrUnionLevel, RENLABEX.Data.UnionWarConfigData.GetData().unionLevelLimit }));
                return;
            }
            CommonDesigner.SetObjectVisable(this.m_objRankRoot, true);
            this.SetRankInfo();
            // Only Upgrade and Protected battles get a title above the rank icon; Normal and Rank
            // keep the empty title set above, so the title root stays hidden.
            if (this.m_iUiLogic.UnionBattleDisplayInfos.BattleType == UnionBattleType.Upgrade)
            {
                int nameId = 0;
                switch (this.m_iUiLogic.UnionBattleDisplayInfos.DisplayState)
                {
                    case RENLABEX.Game.E_UnionWarDisplayState.WaitEnter:
                    case RENLABEX.Game.E_UnionWarDisplayState.InChampion:
                        // While waiting or in progress, an Upgrade battle names the rank it leads
                        // to, taken from GetNextRankData.
                        nameId = this.GetNextRankData((int) this.m_iUiLogic.UnionBattleDisplayInfos.CurrentRankLevel).nName;
                        this.SetTitleLabel(CTools.GetTextByStrID(90160960, new object[] { CTools.GetTextByStrID(nameId) }));
                        break;

                    case RENLABEX.Game.E_UnionWarDisplayState.Finish:
                        // After an Upgrade battle finishes, the title reports the win or the loss;
                        // other display states keep the empty title.
                        switch (this.m_iUiLogic.UnionBattleDisplayInfos.BattleResult)
                        {
                            case UnionBattleResult.Win:
                                this.SetTitleLabel(CTools.GetTextByStrID(90160962));
                                break;

                            case UnionBattleResult.Lose:
                                this.SetTitleLabel(CTools.GetTextByStrID(90160963));
                                break;

                            case UnionBattleResult.None:
                                this.SetTitleLabel(string.Empty);
                                break;
                        }
                        break;
                }
            }
            else if (this.m_iUiLogic.UnionBattleDisplayInfos.BattleType == UnionBattleType.Protected)
            {
                // Protected battles show one text while waiting or in progress, and after
                // finishing only a win gets a title.
                switch (this.m_iUiLogic.UnionBattleDisplayInfos.DisplayState)
                {
                    case RENLABEX.Game.E_UnionWarDisplayState.WaitEnter:
                    case RENLABEX.Game.E_UnionWarDisplayState.InChampion:
                        this.SetTitleLabel(CTools.GetTextByStrID(90160964));
                        break;

                    case RENLABEX.Game.E_UnionWarDisplayState.Finish:
                        switch (this.m_iUiLogic.UnionBattleDisplayInfos.BattleResult)
                        {
                            case UnionBattleResult.Win:
                                this.SetTitleLabel(CTools.GetTextByStrID(90160965));
                                break;

                            case UnionBattleResult.Lose:
                            case UnionBattleResult.None:
                                this.SetTitleLabel(string.Empty);
                                break;
                        }
                        break;
                }
            }
        }

        private void SetTitleLabel(string text)
        {
            // An empty string hides the whole title root, so callers clear the title by passing
            // string.Empty.
            CommonDesigner.SetObjectVisable(this.m_objRankTitleRoot, !string.IsNullOrEmpty(text));
            if (this.m_uiRankingTitleLabel != null)
            {
                this.m_uiRankingTitleLabel.text = text;
            }
        }

        private void CountDownLabel(object iTarget)
        {
            long num = this.m_iUiLogic.UnionBattleDisplayInfos.BattleTime - this.m_iUiLogic.MoudlePlay.Master.CurServerTime;
            if (num <= 0L)
            {
                TimeCallBack.StopAllSelf(this);
                this.SetOpenTimeLabl(CTools.GetTextByStrID(90160961));
            }
            else if (this.m_iUiLogic.UnionBattleDisplayInfos.BattleType == UnionBattleType.Upgrade)
            {
                this.SetOpenTimeLabl(CTools.GetTextByStrID(90160967, new object[] { CTools.Get00_00TimeFormatBySeconds((int) num) }));
            }
            else if (this.m_iUiLogic.UnionBattleDisplayInfos.BattleType == UnionBattleType.Protected)
            {
                this.SetOpenTimeLabl(CTools.GetTextByStrID(90160968, new object[] { CTools.Get00_00TimeFormatBySeconds((int) num) }));
            }
        }

        private void SetOpenTimeLabl(string txt)
        {
            if (this.m_uiOpenTime != null)
            {
                this.m_uiOpenTime.text = txt;
            }
        }

        /// <summary>
        /// Rank rows are keyed by the rank level plus a fixed offset, so level 3 looks up key
        /// 75000503. The row named by that row's nNextRank is returned when it exists, otherwise
        /// the current row, and null when the current level has no row.
        /// </summary>
        private RENLABEX.Data.UnionWarRankData GetNextRankData(int currentRank)
        {
            RENLABEX.Data.UnionWarRankData item = null;
            RENLABEX.Data.UnionWarRankData data = null;
            if (RENLABEX.Data.UnionWarRankData.Dict.TryGetValue(currentRank + 75000500, out item))
            {
                if ((item != null) && RENLABEX.Data.UnionWarRankData.Dict.TryGetValue(item.nNextRank, out data))
                {
                    return data;
                }
                return item;
            }
            return null;
        }

        private void SetRankInfo()
        {
            // Same key scheme as GetNextRankData; if no row matches, the icons and the point label
            // keep their previous contents.
            int rankId = (int) this.m_iUiLogic.UnionBattleDisplayInfos.CurrentRankLevel + 75000500;
            RENLABEX.Data.UnionWarRankData data = null;
            if (RENLABEX.Data.UnionWarRankData.Dict.TryGetValue(rankId, out data))
            {
                this.SetSpriteIcon(this.m_uiStageName, data.nNameIcon);
                this.SetSpriteIcon(this.m_uiStageBG, data.nLvBgIcon);
                this.SetTexture(this.m_uiStageIcon, data.nBigIcon, false);
                if (this.m_uiRankTotalPoints != null)
                {
                    this.m_uiRankTotalPoints.color = Color.white;
                    // The points line shows the union's battle points against the row's
                    // nRankTotalPoints.
                    this.m_uiRankTotalPoints.text = CTools.GetTextByStrID(90161550, new object[] { this.m_iUiLogic.UnionBattleDisplayInfos.BattlePoint, data.nRankTotalPoints });
                }
            }
            if (this.m_uiCurrentRanking != null)
            {
                // The union's place is found by matching the player's union id in the rank list;
                // when the union is not listed, the label shows "--".
                RENLABEX.Game.CUnionBattlePointRank rank = this.m_iUiLogic.UnionBattleDisplayInfos.RankInfoList.Find(p => p.m_nUnionId == this.m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionId);
                if (rank == null)
                {
                    this.m_uiCurrentRanking.text = "--";
                }
                else
                {
                    this.m_uiCurrentRanking.text = rank.m_nRank.ToString();
                }
            }
        }

        private void SetOpenBattleUi(bool bIsBattleOpen)
        {
            // The active enter button shows only in WaitEnter; every other state shows the gray
            // copy instead.
            bool canEnter = this.m_iUiLogic.UnionBattleDisplayInfos.DisplayState == RENLABEX.Game.E_UnionWarDisplayState.WaitEnter;
            CTools.SetActive(this.m_objEnterBattle, canEnter);
            CTools.SetActive(this.m_objEnterBattleGray, !canEnter);
            // Both names are filled only when an opponent exists; otherwise both are blanked so no
            // names from an earlier refresh remain.
            if (bIsBattleOpen)
            {
                this.SetLabelText(this.m_uiSelfUnionName, this.m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionName);
                this.SetLabelText(this.m_uiEnemyUnionName, this.m_iUiLogic.UnionBattleDisplayInfos.EnemyUnionName);
            }
            else
            {
                this.SetLabelText(this.m_uiSelfUnionName, string.Empty);
                this.SetLabelText(this.m_uiEnemyUnionName, string.Empty);
            }
        }

        /// <summary>
        /// The button handlers forward straight to the logic object and ignore the clicked object.
        /// </summary>
        private void OnClickEnterBattle(GameObject go)
        {
            this.m_iUiLogic.GotoBattle();
        }

        private void OnClickSeasonAward(GameObject go)
        {
            this.m_iUiLogic.OpenCompetitionAward();
        }

        private void OnClickBattleRecord(GameObject go)
        {
            this.m_iUiLogic.OpenHistoricalRecord();
        }

        private void OnClickVsRecord(GameObject go)
        {
            this.m_iUiLogic.OpenCounterpartTable();
        }

        private void OnClickColseCollider(GameObject go)
        {
            this.m_iUiLogic.Close();
        }

        private void OnClickBtnRule(GameObject go)
        {
            this.m_iUiLogic.OpenHelp();
        }

        private void OnClickBtnAwardDetails(GameObject go)
        {
            this.m_iUiLogic.OpenHelp();
        }

        private void OnClickSelectedItem(UiItemCommonPanel panel)
        {
            if (panel.uiToggle != null)
            {
                panel.uiToggle.Set(false);
            }
            this.m_iUiLogic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemInfo(panel.CellData.Meta, null, null, false, true, false, false, true);
        }

        private void OnClickRankDetail(GameObject go)
        {
            this.m_iUiLogic.OpenRankWindow();
        }

        private void OnClickJoinReward(GameObject go)
        {
            this.m_iUiLogic.OpenJoinRewardWnd();
        }

        private void ShowMedalRedPoint(bool bShow)
        {
            CommonDesigner.SetObjectVisable(this.m_objMedalRedPoint, bShow);
        }

        private void OnRefreshMedalRedPoint()
        {
            // Rereads the flag from the medal logic instead of receiving it, and does nothing if
            // the medal logic is gone.
            if (this.m_iUiLogic.MoudlePlay.LogicUnionMedal != null)
            {
                this.ShowMedalRedPoint(this.m_iUiLogic.MoudlePlay.LogicUnionMedal.BShowRedPoint);
            }
        }
    }
}
