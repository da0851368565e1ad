/*
 * Drives the union war detail panel: it binds to the panel's logic object in Init, then redraws
 * everything from the logic's NewUnionWarDisplayInfos when the panel finishes showing or when the
 * logic raises its refresh-all event, and redraws only the notice text on the content event. The
 * right side picks which labels, countdowns, rank texture and type icons to show from
 * CurDisplayState, CurDisplayType and the season's week_id. A one-second looping timer updates the
 * countdown from BattleTime against server time and, once it expires, asks the server for fresh
 * info at most three times. The notice input is editable only between the change and confirm
 * clicks, and Release undoes the subscriptions and timers.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarDisplayDetailDesigner : NGUIDesignerBase
    {
        #region 工会战公告信息展示栏
        [Header("公告栏"), SerializeField, Tooltip("公告栏")]
        private UIInput m_uiInput;
        [SerializeField, Tooltip("修改公告按钮")]
        private GameObject m_objChangeContent;
        [SerializeField, Tooltip("确定修改公告按钮")]
        private GameObject m_objConfirmChange;
        #endregion
        #region 公会战信息公告栏
        [Header("右侧信息"), SerializeField, Tooltip("周/月")]
        private UISprite m_uiWarType1;
        [SerializeField, Tooltip("循环赛/淘汰赛")]
        private UISprite m_uiWarType2;
        [SerializeField, Tooltip("对战信息root(公会名和会长名和VS图和查看按键)")]
        private GameObject m_objVsInfoRoot;
        [SerializeField, Tooltip("查看按键")]
        private GameObject m_objCheckBtn;
        [SerializeField, Tooltip("己方公会名")]
        private UILabel m_uiSelfUnionName;
        [SerializeField, Tooltip("敌方公会名")]
        private UILabel m_uiEnemyUnionName;
        [SerializeField, Tooltip("己方会长名")]
        private UILabel m_uiSelfLeaderName;
        [SerializeField, Tooltip("敌方会长名")]
        private UILabel m_uiEnemyLeaderName;
        [SerializeField, Tooltip("前往战场按钮")]
        private GameObject m_objEnterBattle;
        [SerializeField, Tooltip("战场关闭倒计时")]
        private UILabel m_uiCloseCountDown;
        [SerializeField, Tooltip("战场开启倒计时")]
        private UILabel m_uiOpenCountDown;
        [SerializeField, Tooltip("未参赛提示(活跃度不足)")]
        private UILabel m_uiNoBattleLabel;
        [SerializeField, Tooltip("名次提示")]
        private UITexture m_uiRankTip;
        [SerializeField, Tooltip("下次周赛开启时间")]
        private UILabel m_uiOpenTime;
        #endregion
        #region 底部按钮

        [Header("按钮"), SerializeField, Tooltip("赛季奖励")]
        private GameObject m_objSeasonAward;
        [SerializeField, Tooltip("对阵表")]
        private GameObject m_objVsRecord;
        [SerializeField, Tooltip("商店按钮")]
        private GameObject m_objShop;
        [SerializeField, Tooltip("历史战绩按钮")]
        private GameObject m_objBattleRecord;
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_objColse;
        [SerializeField, Tooltip("规则按钮")]
        private GameObject m_objBtnRule;
        #endregion
        /// <summary>
        /// Typed view of UiLogic, set in Init; it stays null if UiLogic is another type, and SetUp,
        /// the timers and most click handlers dereference it without checking.
        /// </summary>
        UiNewUnionWarDisplayDetailsLogic m_iUiLogic;
        /// <summary>
        /// 请求次数
        /// </summary>
        private int m_nRequestTime = 0;
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiNewUnionWarDisplayDetailsLogic;
            if (m_iUiLogic != null)
            {
                // Paired with the removals in Release, so a reused designer does not collect
                // duplicate handlers on the same logic object.
                m_iUiLogic.EnventRefreshAllUi += OnRefreshAllUi;
                m_iUiLogic.EnventRefreshContent += OnRefreshContent;
            }

            ToolsForUI.AddClickEvent(m_objEnterBattle, OnClickEnterBattle);
            ToolsForUI.AddClickEvent(m_objChangeContent, OnClickChangeBtn);
            ToolsForUI.AddClickEvent(m_objConfirmChange, OnClickConfirmChangeBtn);
            ToolsForUI.AddClickEvent(m_objSeasonAward, OnClickSeasonAward);
            ToolsForUI.AddClickEvent(m_objVsRecord, OnClickVsRecord);
            ToolsForUI.AddClickEvent(m_objShop, OnClickShop);
            ToolsForUI.AddClickEvent(m_objBattleRecord, OnClickBattleRecord);
            ToolsForUI.AddClickEvent(m_objColse, OnClickColse);
            ToolsForUI.AddClickEvent(m_objBtnRule, OnClickBtnRule);
            ToolsForUI.AddClickEvent(m_objCheckBtn, OnClickUnionForDetail);
            base.Init();
        }
        public override void Release()
        {
            m_nRequestTime = 0;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EnventRefreshAllUi -= OnRefreshAllUi;
                m_iUiLogic.EnventRefreshContent -= OnRefreshContent;
            }
            // Stops the countdown loop so RefreshTime cannot run against a released panel.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public override void ShowFinished()
        {
            // The first full draw happens here rather than in Init, after the panel has been
            // shown.
            SetUp();
            base.ShowFinished();
        }
        private void OnRefreshAllUi()
        {
            SetUp();
        }
        private void OnRefreshContent()
        {
            InitContentUi(false, true);
        }
        private void SetUp()
        {
            // With no display info yet nothing is drawn; a later refresh-all event triggers SetUp
            // again.
            if (m_iUiLogic.NewUnionWarDisplayInfos == null)
            {
                return;
            }
            InitRightUi();
            if (m_uiInput != null)
            {
                m_uiInput.defaultText = CTools.GetTextByStrID(90173525);
                // The character limit comes from the config's space_constraints, falling back to
                // 50 when no config data is loaded.
                m_uiInput.characterLimit = NewUnionWarConfigData.GetData() != null ? NewUnionWarConfigData.GetData().space_constraints : 50;//可以在这里配字数
            }
            // Always leaves the notice in read-only mode and reloads the server text, discarding
            // any unsent edit.
            InitContentUi(false, true);
        }
        /// <summary>
        /// 初始化公会战公告显示是否改变状态
        /// </summary>
        /// <param name="bIsChanging"></param>
        /// <param name="bIsResetContent"></param>
        private void InitContentUi(bool bIsChanging, bool bIsResetContent)
        {
            // The BoxCollider gates input clicks: it is enabled only while editing, so the text
            // can be typed into only after the change button is pressed.
            if (m_uiInput != null)
            {
                if (bIsResetContent)
                {
                    // Only when bIsResetContent is set is the typed text replaced by the stored
                    // Content; confirming passes false, so the typed value stays visible until the
                    // content event reloads it.
                    m_uiInput.value = m_iUiLogic.NewUnionWarDisplayInfos.Content;
                }
                BoxCollider boxColider = m_uiInput.GetComponent<BoxCollider>();
                if (boxColider != null)
                {
                    boxColider.enabled = bIsChanging;
                }
                if (bIsChanging)
                {
                    // Selecting the input puts focus on it straight away, so the user can type
                    // without clicking the field first.
                    m_uiInput.isSelected = true;
                }
            }
            // The change button shows only for the union president and only outside edit mode,
            // while the confirm button shows only in edit mode, so exactly one of the two is
            // visible for a president.
            CTools.SetActive(m_objChangeContent, (!bIsChanging && m_iUiLogic.MoudlePlay.LogicUnion.IsPresident()));
            CTools.SetActive(m_objConfirmChange, bIsChanging);
        }
        /// <summary>
        /// 初始化右侧信息
        /// </summary>
        private void InitRightUi()
        {
            // An empty or null EnemyUnionName means there is no opponent to show, so the whole VS
            // block is hidden.
            bool bIsShowVS = !string.IsNullOrEmpty(m_iUiLogic.NewUnionWarDisplayInfos.EnemyUnionName);//敌方公会数据为空的话不显示VS图
            CTools.SetActive(m_objVsInfoRoot, bIsShowVS);
            if (bIsShowVS)
            {
                // Without playerUnionInfo the own-side labels keep whatever text they held before.
                if (m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo != null)//左边是本公会显示(有公会数据的时候)
                {
                    SetLabelText(m_uiSelfUnionName, m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionName);
                    SetLabelText(m_uiSelfLeaderName, CTools.GetTextByStrID(90162211, m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.PresidentName));
                }
                //右边显示是敌方公会
                SetLabelText(m_uiEnemyUnionName, m_iUiLogic.NewUnionWarDisplayInfos.EnemyUnionName);
                SetLabelText(m_uiEnemyLeaderName, CTools.GetTextByStrID(90162211, m_iUiLogic.NewUnionWarDisplayInfos.EnemyUnionLeaderName));
            }
            else
            {
                // Cleared so a hidden VS block does not keep an earlier opponent's names.
                SetLabelText(m_uiSelfUnionName, string.Empty);
                SetLabelText(m_uiEnemyUnionName, string.Empty);
                SetLabelText(m_uiSelfLeaderName, string.Empty);
                SetLabelText(m_uiEnemyLeaderName, string.Empty);
            }
            E_NewUnionWarDisplayState curSate = m_iUiLogic.NewUnionWarDisplayInfos.CurDisplayState;
            // Each state shows its own widget: Fighting shows the enter button and closing
            // countdown, WaitForBattleBegin the opening countdown, HaveNoBattle the not-entered
            // notice.
            CommonDesigner.SetObjectVisable(m_objEnterBattle, curSate == E_NewUnionWarDisplayState.Fighting);
            CommonDesigner.SetObjectVisable(m_uiCloseCountDown, curSate == E_NewUnionWarDisplayState.Fighting);
            CommonDesigner.SetObjectVisable(m_uiOpenCountDown, curSate == E_NewUnionWarDisplayState.WaitForBattleBegin);
            CommonDesigner.SetObjectVisable(m_uiNoBattleLabel, curSate == E_NewUnionWarDisplayState.HaveNoBattle);
            if (curSate == E_NewUnionWarDisplayState.HaveNoBattle) SetLabelText(m_uiNoBattleLabel, 90173830);
            // Any of the four BattleEnd_Rank states shows the rank texture; the texture id depends
            // on both the rank and GetIsWeek.
            bool bIsShowRankTip = curSate == E_NewUnionWarDisplayState.BattleEnd_Rank1 || curSate == E_NewUnionWarDisplayState.BattleEnd_Rank2 || curSate == E_NewUnionWarDisplayState.BattleEnd_Rank3 || curSate == E_NewUnionWarDisplayState.BattleEnd_Rank4;
            CommonDesigner.SetObjectVisable(m_uiRankTip, bIsShowRankTip);
            if (bIsShowRankTip)
            {
                int iconId = 0;
                bool isWeek = GetIsWeek();
                if (curSate == E_NewUnionWarDisplayState.BattleEnd_Rank4)
                {
                    iconId = isWeek ? 91205528 : 91205529;
                }
                else if (curSate == E_NewUnionWarDisplayState.BattleEnd_Rank3)
                {
                    iconId = isWeek ? 91205530 : 91205531;
                }
                else if (curSate == E_NewUnionWarDisplayState.BattleEnd_Rank2)
                {
                    iconId = isWeek ? 91205534 : 91205535;
                }
                else if (curSate == E_NewUnionWarDisplayState.BattleEnd_Rank1)
                {
                    iconId = isWeek ? 91205532 : 91205533;
                }
                SetTexture(m_uiRankTip, iconId);
            }
            // The next-match time label appears for BattleEnd, for any ranked end state, and for
            // DetailComming, each with its own text chosen below.
            bool bIsShowTime = (curSate == E_NewUnionWarDisplayState.BattleEnd) || bIsShowRankTip || (curSate == E_NewUnionWarDisplayState.DetailComming);
            CommonDesigner.SetObjectVisable(m_uiOpenTime, bIsShowTime);
            if (bIsShowTime)
            {
                string time;
                if (curSate == E_NewUnionWarDisplayState.BattleEnd)
                {
                    time = CTools.GetTextByStrID(90173548);
                }
                else if (bIsShowRankTip)
                {
                    time = CTools.GetTextByStrID(90173549);
                }
                else
                {
                    // For DetailComming a BattleTime of 0 means no time is known, so a fixed text
                    // is used instead of a formatted time.
                    if (m_iUiLogic.NewUnionWarDisplayInfos.BattleTime == 0)
                    {
                        time = CTools.GetTextByStrID(90173526);
                    }
                    else
                    {
                        // BattleTime is in milliseconds, as it is compared with CurServerTimeMS,
                        // so it is divided by 1000 before formatting.
                        time = CTools.GetTextByStrID(90173527, CTools.GetBJNowRealTime(m_iUiLogic.NewUnionWarDisplayInfos.BattleTime / 1000));
                    }
                }
                SetLabelText(m_uiOpenTime, time);
            }
            // Both countdown states restart the timer here; existing timers are stopped first so
            // repeated refreshes do not stack several loops.
            if (curSate == E_NewUnionWarDisplayState.Fighting || curSate == E_NewUnionWarDisplayState.WaitForBattleBegin)
            {
                TimeCallBack.StopAllSelf(this);
                if (m_iUiLogic.NewUnionWarDisplayInfos.BattleTime == 0)
                {
                    LiteCommon.BLog.E("NOVA:在开战状态或等待开战状态下计时为0");
                }
                else
                {
                    // For example BattleTime 1,000,000 and server time 940,000 give timeLeft
                    // 60,000, so the loop starts; RefreshTime runs once first so the label is
                    // filled without waiting a second.
                    int timeLeft = (int)(m_iUiLogic.NewUnionWarDisplayInfos.BattleTime - CGameMaster.Instance.CurServerTimeMS);
                    RefreshTime(this);
                    // A countdown already at or past zero is not looped; the immediate RefreshTime
                    // call has then already sent the refresh request.
                    if (timeLeft > 0)
                    {
                        TimeCallBack.BeginForNormalCallBack(this, 1f, RefreshTime, TimeCallBack.E_Style.Loop);
                    }
                }
            }
            if (m_uiWarType1 != null)
            {
                int iconId = GetIsWeek() ? 91205523 : 91205524;
                SetIcon(m_uiWarType1, iconId);
            }
            // Display types other than the three listed leave the icon as it was.
            if (m_uiWarType2 != null)
            {
                if (m_iUiLogic.NewUnionWarDisplayInfos.CurDisplayType == E_NewUnionWarBattleType.PreBattle)
                {
                    SetIcon(m_uiWarType2, 91205525);
                }
                else if (m_iUiLogic.NewUnionWarDisplayInfos.CurDisplayType == E_NewUnionWarBattleType.TheBattle)
                {
                    SetIcon(m_uiWarType2, 91205526);
                }
                else if (m_iUiLogic.NewUnionWarDisplayInfos.CurDisplayType == E_NewUnionWarBattleType.BattleResult)
                {
                    SetIcon(m_uiWarType2, 91205527);
                }
            }
        }

        private void RefreshTime(object iTarget)
        {
            // Recomputed on every tick from live server time rather than decremented, so a delayed
            // tick cannot drift; the difference is in milliseconds and is cast to int.
            int timeLeft = (int)(m_iUiLogic.NewUnionWarDisplayInfos.BattleTime - CGameMaster.Instance.CurServerTimeMS);
            if (timeLeft <= 0)
            {
                // On expiry the loop stops, a refresh request is sent and the label shows zero
                // until new info redraws the panel.
                TimeCallBack.StopAllSelf(this);
                TimeCountDownSendRefreshInfoMsg();
                timeLeft = 0;
            }
            E_NewUnionWarDisplayState curSate = m_iUiLogic.NewUnionWarDisplayInfos.CurDisplayState;
            // Any state other than Fighting writes to the opening countdown; only Fighting and
            // WaitForBattleBegin start this timer.
            if (curSate == E_NewUnionWarDisplayState.Fighting)
            {
                if (m_uiCloseCountDown != null)
                {
                    SetLabelText(m_uiCloseCountDown, CTools.GetTextByStrID(90173529, CTools.Get00_00_00TimeFormat(timeLeft)));
                }
            }
            else
            {
                if (m_uiOpenCountDown != null)
                {
                    SetLabelText(m_uiOpenCountDown, CTools.GetTextByStrID(90173528, CTools.Get00_00_00TimeFormat(timeLeft)));
                }
            }
        }

        private bool GetIsWeek()
        {
            NewUnionWarSeasonData seasonData;
            // A season id missing from the table counts as not weekly. Otherwise week_id 3 gives
            // true and week_id 4 gives false.
            if (LiteExtra.AData<NewUnionWarSeasonData>.Dict.TryGetValue(m_iUiLogic.NewUnionWarDisplayInfos.SeasonDataId, out seasonData))
            {
                return seasonData.week_id < 4;
            }
            return false;
        }
        private void OnClickEnterBattle(GameObject go)
        {
            m_iUiLogic.GotoBattle();
        }
        private void OnClickSeasonAward(GameObject go)
        {
            m_iUiLogic.OpenCompetitionAward();
        }
        private void OnClickShop(GameObject go)
        {
            m_iUiLogic.OpenShopWindow();
        }
        private void OnClickBattleRecord(GameObject go)
        {
            m_iUiLogic.OpenHistoricalRecord();
        }
        private void OnClickVsRecord(GameObject go)
        {
            m_iUiLogic.OpenCounterpartTable();
        }
        private void OnClickColse(GameObject go)
        {
            UiLogic.Close();
        }
        private void OnClickBtnRule(GameObject go)
        {
            m_iUiLogic.OpenHelp();
        }
        private void OnClickUnionForDetail(GameObject go)
        {
            // An EnemyUnionId of 0 means there is no opponent, so the click does nothing.
            if (m_iUiLogic != null && m_iUiLogic.NewUnionWarDisplayInfos != null && m_iUiLogic.NewUnionWarDisplayInfos.EnemyUnionId != 0)
                m_iUiLogic.MoudlePlay.UnionWarVisitOtherUnionLogic.OpenOtherUnionInfoById(m_iUiLogic.NewUnionWarDisplayInfos.EnemyUnionId);
        }
        /// <summary>
        ///   点击更改活动状态按鈕轉
        /// </summary>
        /// <param name="go"></param>
        private void OnClickChangeBtn(GameObject go)
        {
            // Checked again on click because the button's visibility alone does not stop the
            // handler from running.
            if (m_iUiLogic.MoudlePlay.LogicUnion.IsPresident())
            {
                InitContentUi(true, false);
            }
        }
        /// <summary>
        ///   确定更改活动状态按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickConfirmChangeBtn(GameObject go)
        {
            if (m_iUiLogic.NewUnionWarDisplayInfos != null && m_uiInput != null)
            {
                // An unchanged text is not sent, and edit mode still closes below.
                if (!m_uiInput.value.Equals(m_iUiLogic.NewUnionWarDisplayInfos.Content))
                {
                    m_iUiLogic.OnClickConfirmChangeContent(m_uiInput.value);
                }
            }
            InitContentUi(false, false);
        }
        /// <summary>
        /// 倒计时为0的情况下自己发一个刷新协议刷新一下状态
        /// </summary>
        private void TimeCountDownSendRefreshInfoMsg()
        {
            // The counter limits the requests to three between Release calls, so a countdown that
            // keeps reading as expired cannot send without end.
            if (m_nRequestTime < 3)
            {
                m_nRequestTime++;
                m_iUiLogic.MoudlePlay.LogicNewUnionWar.SendCRequestUnionBattleTowerInfoMsg2248();
            }
        }
    }
}
