/*
 * Drives the team ladder info screen from the logic's LadderTeamModel. Once the window finishes
 * showing, SetUp fills the season stage panel, rank score, mode icons, season countdown and reward
 * item rows, and binds the buttons to logic calls. Init subscribes to matching, 5v5 reward and
 * medal red-point events, and Release removes those handlers, frees the spawned reward panels and
 * stops the timers, so Init has to run before ShowFinished. Two repeating timers run under
 * separate keys: this instance for the season countdown, and a private token object for the
 * matching clock. The reward box state is cached in cuRewardType and redrawn by ShowBox whenever
 * the ladder logic raises its reward event.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Widgets are assigned in the inspector, and most setup steps check them for null before use,
    /// so a prefab can omit the guarded ones.
    /// </summary>
    public class UiLadderTeamInfoDesigner : NGUIDesignerBase
    {
        #region ---- 挂接 -左侧赛季相关赛段情况 ----
        [Header("左侧赛季相关")]
        [SerializeField, Tooltip("排位赛相关")]
        UiLadderStagePanel m_uiLadderRanking;

        [SerializeField, Tooltip("排位赛的积分")]
        public UILabel uiLadderRankingScore;

        [SerializeField, Tooltip("积分的开关")]
        public GameObject uiObjLadderRankingSwitch;

        [Header("左下角按钮")]
        [SerializeField, Tooltip("排位按钮")]
        GameObject m_uiBtnRanking;

        [SerializeField, Tooltip("战绩按钮")]
        GameObject m_uiBtnRecord;

        [SerializeField, Tooltip("商品按钮")]
        GameObject m_uiBtnShop;

        [SerializeField, Tooltip("勋章入口")]
        GameObject m_uiBtnMedal;

        [SerializeField, Tooltip("勋章红点")]
        GameObject m_uiMedalRedPoint;

        [Header("右侧")]
        [SerializeField, Tooltip("竞技图片底图")]
        UISprite m_uiLadderTypeBg;

        [SerializeField, Tooltip("竞技模式Icon")]
        UITexture m_uiLadderType;

        [SerializeField, Tooltip("晋级赛提示")]
        UILabel m_uiRiseRank;

        [SerializeField, Tooltip("赛季时间")]
        UILabel m_uiLadderSeasonTime;

        [SerializeField, Tooltip("规则按钮")]
        GameObject m_uiBtnRule;


        [Header("赛季奖励相关")]
        [SerializeField, Tooltip("有奖励物品的文字")]
        UILabel m_uiHasAwardText;

        [SerializeField, Tooltip("没有奖励物品的文字")]
        UILabel m_uiUnHasAwardText;

        [SerializeField, Tooltip("奖励物品的挂点")]
        UITable m_uiSeasonAwardPar;

        [SerializeField, Tooltip("奖励物品的详情按钮")]
        GameObject m_uiBtnAwardDetails;

        [SerializeField, Tooltip("段位赛赛季时间提醒开关")]
        GameObject m_uiLadderTimeSwitch;

        [Header("场次奖励相关")]
        [SerializeField, Tooltip("场次奖励物品的次数")]
        UILabel m_uiAwardNum;

        [SerializeField, Tooltip("场次奖励物品的挂点")]
        UITable m_uiAwardSessionPar;

        [Header("按钮")]
        [SerializeField, Tooltip("关闭按钮")]
        GameObject m_objColseCollider;

        [SerializeField, Tooltip("开始匹配按钮")]
        GameObject m_uiBtnSingleMatching;

        [SerializeField, Tooltip("便捷组队按钮")]
        GameObject m_uiBtnTeamMatching;

        [SerializeField, Tooltip("取消匹配按钮按钮")]
        GameObject m_uiBtnCancelTeamMatching;

        [Header("开关")]
        [SerializeField, Tooltip("匹配的开关")]
        GameObject m_uiTeamMatchingSwitch;

        [SerializeField, Tooltip("取消匹配的开关")]
        GameObject m_uiCancelMatchingSwitch;

        [Header("匹配相关")]
        [SerializeField, Tooltip("匹配的开关")]
        UILabel m_uiMatchingTime;

        [Header("累计次数宝箱")]
        [SerializeField, Tooltip("宝箱未领取时icon(有点击Collider)")]
        GameObject m_uiBoxClick;
        [SerializeField, Tooltip("宝箱可领取提示动画")]
        TweenRotation m_uiCanGet;
        [SerializeField, Tooltip("宝箱已领取图片")]
        GameObject m_uiIconGot;
        [SerializeField, Tooltip("宝箱红点")]
        GameObject m_objRedPoint;
        [SerializeField, Tooltip("宝箱当前状态")]
        UILabel m_uiPoint;

        #endregion

        #region 变量

        /// <summary>
        /// Set in Init by casting UiLogic; stays null when UiLogic is another type, in which case
        /// no events are subscribed.
        /// </summary>
        UiLadderTeamInfoLogic m_iUiLogic;

        /// <summary>
        /// Season reward panels, at most two, spawned by InitAward. Freed through
        /// ToolsForUI.ClearObjList before each rebuild and again in Release.
        /// </summary>
        List<GameObject> m_ltAwardPanel = null;

        /// <summary>
        /// Per-match reward panels, at most three, managed the same way as m_ltAwardPanel.
        /// </summary>
        List<GameObject> m_ltGameAwardPanel = null;

        private ActivityTimeRange m_aEndTime = null;

        /// <summary>
        /// Cast from the model's integer CanReceiveReward in ShowFinished and Refresh5v5Reward;
        /// read only by ShowBox.
        /// </summary>
        ELadder5v5RewardType cuRewardType;
        #endregion

        #region 挂接初始化

        /// <summary>
        /// Subscribes the handlers before base.Init runs. The medal logic is optional, so its
        /// red-point event is subscribed only when it exists.
        /// </summary>
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiLadderTeamInfoLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateMatchingState += UpdateMatchingState;
                CLogicLadder anLogic = m_iUiLogic.MouldPlay.LogicLadder;
                anLogic.Event5V5Reward += Refresh5v5Reward;
                if (m_iUiLogic.MouldPlay.LogicMedal != null)
                {
                    m_iUiLogic.MouldPlay.LogicMedal.OnRefreshMedalRedPoint += RefreshMedalRedPoint;
                }
            }
            base.Init();
        }

        /// <summary>
        /// Removes the same handlers Init added and frees both reward panel lists. It then stops
        /// the matching timers under the token key and the countdown timers under this instance.
        /// </summary>
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                ToolsForUI.ClearObjList(ref m_ltAwardPanel, m_iUiLogic);
                ToolsForUI.ClearObjList(ref m_ltGameAwardPanel, m_iUiLogic);
                m_iUiLogic.EventUpdateMatchingState -= UpdateMatchingState;
                CLogicLadder anLogic = m_iUiLogic.MouldPlay.LogicLadder;
                anLogic.Event5V5Reward -= Refresh5v5Reward;
                if (m_iUiLogic.MouldPlay.LogicMedal != null)
                {
                    m_iUiLogic.MouldPlay.LogicMedal.OnRefreshMedalRedPoint -= RefreshMedalRedPoint;
                }
            }
            if (aMatchingTimer != null)
            {
                TimeCallBack.StopAllSelf(aMatchingTimer);
            }
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        /// <summary>
        /// SetUp runs only when the logic cast succeeded; the box state is then read and drawn
        /// after the base call.
        /// </summary>
        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                SetUp();
            }
            base.ShowFinished();
            cuRewardType = (ELadder5v5RewardType)m_iUiLogic.LadderTeamParamModel.CanReceiveReward;
            ShowBox();
        }

        /// <summary>
        /// 设置界面结构
        /// </summary>
        private void SetUp()
        {
            // When the model is null, the left, right and award sections are skipped, but buttons,
            // the medal red point, the close collider and the matching state are still set up.
            LadderTeamModel iInfo = m_iUiLogic.LadderTeamParamModel;
            if (iInfo != null)
            {
                //左侧赛季相关
                if (m_uiLadderRanking != null)
                    m_uiLadderRanking.SetUp(iInfo, m_iUiLogic);

                if (m_uiLadderTimeSwitch != null)
                    m_uiLadderTimeSwitch.SetActive(!iInfo.BMatch);

                if (uiObjLadderRankingSwitch != null)
                    uiObjLadderRankingSwitch.SetActive(!iInfo.BMatch);

                if (uiLadderRankingScore != null)
                    uiLadderRankingScore.text = iInfo.LadderRankNum + "/" + iInfo.LadderSammllLevelTempLate.nRankScore_up;

                //右侧
                InitRightUi(iInfo);
                //赛季奖励相关
                InitAward(iInfo);
            }

            LeftBtnClick();
            if (m_iUiLogic.MouldPlay.LogicMedal != null)
            {
                ShowMedalRedPoint(m_iUiLogic.MouldPlay.LogicMedal.BShowRedPoint);
            }

            if (m_objColseCollider != null)
                UIEventListener.Get(m_objColseCollider).onClick = CloseWindow;

            UpdateMatchingState();
        }

        /// <summary>
        /// Lazily created key object for the matching clock timer. Because it is separate from the
        /// countdown's key (this), restarting one timer leaves the other running.
        /// </summary>
        object aMatchingTimer = null;

        /// <summary>
        /// Runs once from SetUp and again each time the logic raises EventUpdateMatchingState.
        /// </summary>
        void UpdateMatchingState()
        {
            // The first call creates the key. Later calls stop its running timer so that repeated
            // calls never stack several repeating timers.
            if (aMatchingTimer == null)
                aMatchingTimer = new object();
            else
                TimeCallBack.StopAllSelf(aMatchingTimer);

            if (m_iUiLogic == null)
                return;

            bool bMatching = m_iUiLogic.IsLadderMatching();

            if (m_uiTeamMatchingSwitch != null)
                m_uiTeamMatchingSwitch.SetActive(!bMatching);

            if (m_uiCancelMatchingSwitch != null)
                m_uiCancelMatchingSwitch.SetActive(bMatching);

            // The label is written at once and then refreshed on a repeating interval of 1. When
            // matching is off, the timer stays stopped and the label keeps its last text under the
            // hidden switch.
            if (bMatching)
            {
                UpdateMatchingTime(null);
                TimeCallBack.BeginForNormalCallBack(aMatchingTimer, 1, UpdateMatchingTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        /// <summary>
        /// 刷新宝箱状态
        /// </summary>
        void ShowBox()
        {
            // The red point shows only in CanReceive and the received icon only in Received. A
            // state matching none of the three branches leaves m_uiPoint's text unchanged.
            CommonDesigner.SetObjectVisable(m_objRedPoint, cuRewardType == ELadder5v5RewardType.CanReceive);
            CommonDesigner.SetObjectVisable(m_uiIconGot, cuRewardType == ELadder5v5RewardType.Received);
            if (cuRewardType == ELadder5v5RewardType.InComplete)
                m_uiPoint.text = CTools.GetTextByStrID(90175724);
            else if (cuRewardType == ELadder5v5RewardType.CanReceive)
                m_uiPoint.text = CTools.GetTextByStrID(90175728);
            else if (cuRewardType == ELadder5v5RewardType.Received)
                m_uiPoint.text = CTools.GetTextByStrID(90175729);
            if (m_uiCanGet != null)
            {
                // Rotation is reset first, so a restarted tween begins from the same pose and a
                // disabled one leaves the box upright.
                m_uiCanGet.transform.localRotation = UnityEngine.Quaternion.identity;
                if (cuRewardType == ELadder5v5RewardType.CanReceive)
                {
                    m_uiCanGet.enabled = true;
                    m_uiCanGet.ResetToBeginning();
                    m_uiCanGet.PlayForward();
                }
                else
                {
                    m_uiCanGet.enabled = false;
                }
            }
        }

        /// <summary>
        /// Handler for the ladder logic's Event5V5Reward. It rereads the reward state from the
        /// model rather than from the event, then redraws the box.
        /// </summary>
        void Refresh5v5Reward()
        {
            cuRewardType = (ELadder5v5RewardType)m_iUiLogic.LadderTeamParamModel.CanReceiveReward;
            ShowBox();
        }

        void UpdateMatchingTime(object iTarget)
        {
            if (m_uiMatchingTime != null)
                m_uiMatchingTime.text = CTools.Get00_00TimeFormat(CTools.TickCount() - m_iUiLogic.nLadderMatchingStartTime);
        }

        void CloseWindow(GameObject go)
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// Ranking, record and shop are bound only when assigned; medal and box clicks go through
        /// ToolsForUI.AddClickEvent.
        /// </summary>
        void LeftBtnClick()
        {
            if (m_uiBtnRanking != null)
                UIEventListener.Get(m_uiBtnRanking).onClick = OnClickRanking;

            if (m_uiBtnRecord != null)
                UIEventListener.Get(m_uiBtnRecord).onClick = OnClickRecord;

            if (m_uiBtnShop != null)
                UIEventListener.Get(m_uiBtnShop).onClick = OnClickShop;

            ToolsForUI.AddClickEvent(m_uiBtnMedal, OnClickMedal);

            ToolsForUI.AddClickEvent(m_uiBoxClick, OnClickBoxClick);
        }

        void ShowMedalRedPoint(bool bShow)
        {
            CommonDesigner.SetObjectVisable(m_uiMedalRedPoint, bShow);
        }

        /// <summary>
        /// Handler for the medal logic's red-point event; it rereads BShowRedPoint instead of
        /// taking a value from the event.
        /// </summary>
        void RefreshMedalRedPoint()
        {
            if (m_iUiLogic.MouldPlay.LogicMedal != null)
            {
                ShowMedalRedPoint(m_iUiLogic.MouldPlay.LogicMedal.BShowRedPoint);
            }
        }

        /// <summary>
        /// 初始化右侧UI
        /// </summary>
        /// <param name="model"></param>
        void InitRightUi(LadderTeamModel model)
        {
            if (model == null)
                return;
            if (m_uiLadderTypeBg != null)
                SetIcon(m_uiLadderTypeBg, model.TemplatePattern.nIcon);

            if (m_uiLadderType != null)
                SetTexture(m_uiLadderType, model.TemplatePattern.nNameIcon);

            // The promotion hint is updated only when the small level template exists; otherwise
            // it keeps whatever state the prefab gave it.
            if (m_uiRiseRank != null && model.LadderSammllLevelTempLate != null)
            {
                if (model.IsPromoted())
                {
                    m_uiRiseRank.gameObject.SetActive(true);
                    // Chooses between two promotion texts depending on IsJinDuan.
                    if (model.IsJinDuan())
                    {
                        m_uiRiseRank.text = CTools.GetTextByStrID(90092203);
                    }
                    else
                    {
                        m_uiRiseRank.text = CTools.GetTextByStrID(90092202);
                    }
                }
                else
                {
                    // The promotion hint is hidden here and shown again by the promoted branch
                    // above.
                    m_uiRiseRank.gameObject.SetActive(false);
                }
            }

            if (m_uiLadderSeasonTime != null)
            {
                // The countdown label is always shown. It is written once immediately and then
                // refreshed by a repeating timer keyed on this instance.
                m_uiLadderSeasonTime.gameObject.SetActive(true);
                m_aEndTime = m_iUiLogic.LadderOpenAndEndTime;
                UpdateTime(null);
                TimeCallBack.BeginForNormalCallBack(this, 1, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }

            if (m_uiBtnSingleMatching != null)
                UIEventListener.Get(m_uiBtnSingleMatching).onClick = OnClickSingleMatching;
            if (m_uiBtnTeamMatching != null)
                UIEventListener.Get(m_uiBtnTeamMatching).onClick = OnClickTeamMatching;

            if (m_uiBtnRule != null)
                UIEventListener.Get(m_uiBtnRule).onClick = OnClickRule;

            if (m_uiBtnCancelTeamMatching != null)
                UIEventListener.Get(m_uiBtnCancelTeamMatching).onClick = OnClickCanelTeamMatching;
        }

        /// <summary>
        /// Remaining time is LadderEndTime minus the server time truncated to int. For example, end
        /// 1000 and server 940 give 60, shown with the next open time. A negative value is clamped
        /// to 0 and stops this instance's timers.
        /// </summary>
        void UpdateTime(object iTarget)
        {
            int nSurplusTime = m_iUiLogic.LadderEndTime - (int)m_iUiLogic.MouldPlay.Master.CurServerTime;
            if (nSurplusTime < 0)
            {
                nSurplusTime = 0;
                TimeCallBack.StopAllSelf(this);
            }

            // At exactly 0, the closed-season text is shown but the timer keeps running until the
            // next tick goes negative.
            if(nSurplusTime > 0)
                m_uiLadderSeasonTime.text = string.Format(CTools.GetTextByStrID(90092216), CTools.Get00_00TimeFormatBySeconds(nSurplusTime), CTools.GetTime00_00byStr(m_iUiLogic.LadderNextOpenTime));
            else
                m_uiLadderSeasonTime.text = CTools.GetTextByStrID(90097512, CTools.GetTime00_00byStr(m_iUiLogic.LadderNextOpenTime));
        }

        /// <summary>
        /// 初始化赛季奖励相关
        /// </summary>
        /// <param name="model"></param>
        void InitAward(LadderTeamModel model)
        {
            // BMatch picks which description is visible: the "has award" text when false, the "no
            // award" text when true. Both texts are set only when SeasonData exists.
            if (m_uiHasAwardText != null)
            {
                m_uiHasAwardText.gameObject.SetActive(!model.BMatch);
                if (model.SeasonData != null)
                {
                    m_uiHasAwardText.text = CTools.GetTextByStrID(model.GetLadderRewardDetails());
                }
            }

            if (m_uiUnHasAwardText != null)
            {
                m_uiUnHasAwardText.gameObject.SetActive(model.BMatch);
                if (model.SeasonData != null)
                {
                    m_uiUnHasAwardText.text = CTools.GetTextByStrID(model.SeasonData.nDetails);
                }
            }

            // Season reward items are built only when BMatch is false.
            if (m_uiSeasonAwardPar != null && !model.BMatch)
            {
                List<LadderRewardsData.LadderCampReward> lpTempReward = model.GetLadderRewardAward();
                if (lpTempReward != null)
                {
                    GameObject pAwardPanel = null;
                    UiItemCommonPanel pAward = null;
                    // Old panels are freed before a new list is made, so repeated setups do not
                    // pile up children under the table.
                    ToolsForUI.ClearObjList(ref m_ltAwardPanel, m_iUiLogic);
                    m_ltAwardPanel = new List<GameObject>();

                    // Caps the season reward panels at two; for example, five rewards give two
                    // panels and one reward gives one.
                    int nCount = lpTempReward.Count > 2 ? 2 : lpTempReward.Count;  //硬编码极大值

                    for (int i = 0; i < nCount; i++)
                    {
                        pAwardPanel = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", m_uiSeasonAwardPar.transform);
                        if (pAwardPanel != null)
                        {
                            pAward = pAwardPanel.GetComponent<UiItemCommonPanel>();
                            if (pAward != null)
                            {
                                pAward.gameObject.SetActive(true);
                                pAward.UiLogic = m_iUiLogic;
                                pAward.Setup(lpTempReward[i].nItemId, lpTempReward[i].nItemNum);
                                pAward.EventOnSelected = OnClickSelectedItem;
                            }
                            // A panel is kept in the list even without a UiItemCommonPanel, so
                            // ClearObjList still frees it later.
                            m_ltAwardPanel.Add(pAwardPanel);
                        }
                    }

                }
                // Reposition runs even when the reward list is null, relaying the table's current
                // children.
                m_uiSeasonAwardPar.Reposition();
            }

            if (m_uiBtnAwardDetails != null)
                UIEventListener.Get(m_uiBtnAwardDetails).onClick = OnClickAwardDetails;

            if (m_uiAwardNum != null && model.TemplatePattern != null)
            {
                // Shows remaining over maximum per-match reward count; for example, 3 and 5
                // display "3/5".
                m_uiAwardNum.text = string.Format("{0}/{1}", model.nResidueBattleRewardCount, model.nMaxBattleRewardCount);
            }

            if (m_uiAwardSessionPar != null)
            {
                int[] lpTempReward = m_iUiLogic.GetMatchingAward();

                if (lpTempReward != null)
                {
                    GameObject pAwardPanel = null;
                    UiItemCommonPanel pAward = null;
                    ToolsForUI.ClearObjList(ref m_ltGameAwardPanel, m_iUiLogic);
                    m_ltGameAwardPanel = new List<GameObject>();

                    // Caps the per-match reward panels at three.
                    int nCount = lpTempReward.Length > 3 ? 3 : lpTempReward.Length; //硬编码极大值

                    for (int i = 0; i < nCount; i++)
                    {
                        pAwardPanel = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", m_uiAwardSessionPar.transform);
                        if (pAwardPanel != null)
                        {
                            pAward = pAwardPanel.GetComponent<UiItemCommonPanel>();
                            if (pAward != null)
                            {
                                pAward.gameObject.SetActive(true);
                                pAward.UiLogic = m_iUiLogic;
                                // Per-match rewards are item ids only, so each panel is set up
                                // with a count of 0.
                                pAward.Setup(lpTempReward[i], 0);
                                pAward.EventOnSelected = OnClickSelectedItem;
                            }
                            m_ltGameAwardPanel.Add(pAwardPanel);
                        }
                    }

                }
                m_uiAwardSessionPar.Reposition();
            }

        }

        /// <summary>
        /// Clears the item's toggle so the cell does not stay selected, then passes the cell's Meta
        /// to the logic.
        /// </summary>
        void OnClickSelectedItem(UiItemCommonPanel panel)
        {
            if (panel.uiToggle != null)
            {
                panel.uiToggle.Set(false);
            }

            m_iUiLogic.OnClickItem(panel.CellData.Meta);
        }

        #endregion

        #region 按钮事件

        /// <summary>
        /// The cancel-matching button is routed through the logic's QuickTeam button type.
        /// </summary>
        void OnClickCanelTeamMatching(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.QuickTeam);
        }

        /// <summary>
        /// 赛季奖励详情
        /// </summary>
        /// <param name="go"></param>
        void OnClickAwardDetails(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.AwardDetails);
        }
        /// <summary>
        /// 开始匹配
        /// </summary>
        /// <param name="go"></param>
        void OnClickSingleMatching(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.SingleMatching);
        }
        /// <summary>
        /// 便捷组队
        /// </summary>
        /// <param name="go"></param>
        void OnClickTeamMatching(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.TeamMatching);
        }

        /// <summary>
        /// 规则介绍
        /// </summary>
        /// <param name="go"></param>
        void OnClickRule(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.Rule);
        }
        /// <summary>
        /// 积分商场
        /// </summary>
        /// <param name="go"></param>
        void OnClickShop(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.Shop);
        }

        /// <summary>
        /// The medal entry opens its UI directly through MouldPlay instead of going through
        /// ClickBtnToWindow.
        /// </summary>
        void OnClickMedal(GameObject go)
        {
            m_iUiLogic.MouldPlay.OpenUiForType(E_UIForType.ENTRY_MEDAL);
        }
        /// <summary>
        /// 战绩
        /// </summary>
        /// <param name="go"></param>
        void OnClickRecord(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.Record);
        }
        /// <summary>
        /// 排位
        /// </summary>
        /// <param name="go"></param>
        void OnClickRanking(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.Ranking);
        }

        #region 5v5宝箱
        /// <summary>
        /// Only asks the logic to claim the reward. The box redraws when the ladder logic raises
        /// Event5V5Reward, which is handled by Refresh5v5Reward.
        /// </summary>
        void OnClickBoxClick(GameObject go)
        {
            m_iUiLogic.Click5v5Reward();
        }
        #endregion
        #endregion

    }
}
