/*
 * Builds the ladder camp info window: it fills the season, award and golden-team glory sections
 * from the logic object's model and role data, binds every button to a forwarding handler, and
 * keeps two repeating one-second timers running. Init subscribes to the logic's matching-state
 * event; ShowFinished runs SetUp once the logic is known; Release unsubscribes and stops both
 * timers. The season countdown timer is registered under this designer, while the matching clock
 * is registered under a separate owner object, so either can be stopped without stopping the
 * other. Button clicks call ClickBtnToWindow on the logic with a button-type value.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiLadderCampInfoDesigner : NGUIDesignerBase
    {
        #region UnityEditor部分
        [Header("左下角按钮")]
        [SerializeField, Tooltip("排位按钮")]
        GameObject m_uiBtnRanking;
        [SerializeField, Tooltip("战绩按钮")]
        GameObject m_uiBtnRecord;
        [SerializeField, Tooltip("商品按钮")]
        GameObject m_uiBtnShop;
        [Header("右侧")]
        [SerializeField, Tooltip("竞技图片底图")]
        UISprite m_uiLadderTypeBg;
        [SerializeField, Tooltip("竞技模式Icon")]
        UISprite m_uiLadderType;
        [SerializeField, Tooltip("赛季时间")]
        UILabel m_uiLadderSeasonTime;
        [SerializeField, Tooltip("规则按钮")]
        GameObject m_uiBtnRule;
        [Header("赛季奖励相关")]
        [SerializeField, Tooltip("赛季介绍的文字")]
        UILabel m_uiSeasonDetails;
        [SerializeField, Tooltip("赛季积分")]
        UILabel m_uiSeasonScoreText;
        [SerializeField, Tooltip("本周积分")]
        UILabel m_uiWeekScoreText;
        [SerializeField, Tooltip("奖励物品的详情按钮")]
        GameObject m_uiBtnAwardDetails;
        [Header("场次奖励相关")]
        [SerializeField, Tooltip("场次奖励物品的次数")]
        UILabel m_uiAwardNum;
        [SerializeField, Tooltip("场次奖励物品的挂点")]
        UITable m_uiAwardSessionPar;
        /// <summary>
        /// Item objects created under the session award table, kept so they can be cleared before
        /// the next fill.
        /// </summary>
        List<GameObject> m_ltGameAwardPanel;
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

        // 黄金队伍 荣耀积分相关
        [Header("荣耀积分相关内容的根节点（用于现隐）")]
        [SerializeField]
        private GameObject                       m_objGloryInfo;
        [Header("没加入摸金小队的内容根节点（用于现隐）")]
        [SerializeField]
        private GameObject                       m_objUnOpen;
        [Header("下一档位还差多少分的提示 或者 还需要战斗多少场的提示")]
        [SerializeField]
        private UILabel                          m_labNextInfoWarn;
        [Header("荣耀积分")]
        [SerializeField]
        private UILabel                          m_labSmallTeamScore;
        [Header("锁头 用于锁定荣耀积分")]
        [SerializeField]
        private UISprite                         m_spLockIcon;
        [Header("摸金小队邀请按钮")]
        [SerializeField]
        private UIButton                         m_btnSmallTeamInvite;
        [Header("无摸金小队的情况下，加入摸金小队的按钮")]
        [SerializeField]
        private UIButton                         m_btnJoinSmallTeam;

        #endregion

        /// <summary>
        /// Set in Init by casting UiLogic; when the cast fails it stays null, and ShowFinished then
        /// skips SetUp entirely.
        /// </summary>
        UiLadderCampInfoLogic m_iUiLogic;

        /// <summary>
        /// Season open/end range read from the logic in InitRightUi; UpdateTime uses whether it is
        /// null to pick between the countdown text and the text that only shows the next open time.
        /// </summary>
        ActivityTimeRange m_aEndTime;

        /// <summary>
        /// Subscribes before base.Init so that matching-state changes raised from then on refresh
        /// the switches and the matching clock.
        /// </summary>
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiLadderCampInfoLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateMatchingState += UpdateMatchingState;
            }
            base.Init();
        }

        /// <summary>
        /// Undoes Init's subscription and stops both timer owners: the matching clock
        /// (aMatchingTimer) and the season countdown (this).
        /// </summary>
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateMatchingState -= UpdateMatchingState;
            }
            if (aMatchingTimer != null)
            {
                TimeCallBack.StopAllSelf(aMatchingTimer);
            }
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                SetUp();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// Model-dependent sections are filled only when LadderCampParamModel is non-null, but the
        /// left buttons, close collider, matching state and golden-team section are set up either
        /// way.
        /// </summary>
        private void SetUp()
        {
            LanderCampModel pModel = m_iUiLogic.LadderCampParamModel;
            if (pModel != null)
            {
                InitRightUi(pModel);
                InitAward(pModel);
            }
            LeftBtnClick();
            if (m_objColseCollider != null)
            {
                UIEventListener.Get(m_objColseCollider).onClick = CloseWindow;
            }
            UpdateMatchingState();
            SetGoldTeamInfo();
        }


        /// <summary>
        /// Three cases: with no DragonGroupMajorInfo the not-joined root shows with a fixed text
        /// entry; with glory info the glory root shows and the hint depends on unlock and score;
        /// with major info present but no glory info, neither root is toggled and both keep their
        /// current visibility.
        /// </summary>
        private void SetGoldTeamInfo()
        {
            if (m_iUiLogic.MouldPlay.RoleInfo.DragonGroupMajorInfo == null)
            {
                ToolsForUI.FastSetActive(m_objGloryInfo, false);
                ToolsForUI.FastSetActive(m_objUnOpen,    true);

                if (m_labNextInfoWarn != null)
                {
                    TxtData pData = null;
                    AData<TxtData>.Dict.TryGetValue(90099634, out pData);
                    if (pData != null)
                    {
                        m_labNextInfoWarn.text = pData.Txt;
                    }
                }
            }
            else if (m_iUiLogic.MouldPlay.RoleInfo.DragonGroupMajorInfo.aGloryInfo != null)
            {
                ToolsForUI.FastSetActive(m_objGloryInfo, true);
                ToolsForUI.FastSetActive(m_objUnOpen,    false);

                // While nUnlockGloryFuncNeedFightCount is positive the glory feature is locked:
                // the hint formats that count into its text and the lock icon shows.
                MyDragonGroupMajorInfo.CTouchGoldSmallTeamGloryInfo pData = m_iUiLogic.MouldPlay.RoleInfo.DragonGroupMajorInfo.aGloryInfo;

                if (pData.nUnlockGloryFuncNeedFightCount > 0)
                {
                    if (m_labNextInfoWarn != null)
                    {
                        TxtData pTxtData = null;
                        AData<TxtData>.Dict.TryGetValue(90099317, out pTxtData);
                        if (pTxtData != null)
                        {
                            m_labNextInfoWarn.text = string.Format(pTxtData.Txt, pData.nUnlockGloryFuncNeedFightCount);
                        }
                    }

                    if (m_spLockIcon != null)
                    {
                        ToolsForUI.FastSetActive(m_spLockIcon.gameObject, true);
                    }
                }
                else
                {
                    if (m_spLockIcon != null)
                    {
                        ToolsForUI.FastSetActive(m_spLockIcon.gameObject, false);
                    }
                    
                    if (m_labNextInfoWarn != null)
                    {
                        // Finds the next tier: the first entry, in dictionary enumeration order,
                        // whose glory_floor is above the current score. For example, with floors
                        // enumerated as 100, 200, 300 and a score of 120, the 200 tier is chosen,
                        // nNeedScore is 80, and that tier's glory_level is used as a text ID.
                        TxtData pNextLvTxtData = null;
                        int nNeedScore = 0;
                        foreach (TouchGoldTeamGloryData pGloryData in AData<TouchGoldTeamGloryData>.Dict.Values)
                        {
                            if (pData.nGloryScore < pGloryData.glory_floor)
                            {
                                nNeedScore = pGloryData.glory_floor - pData.nGloryScore;
                                AData<TxtData>.Dict.TryGetValue(pGloryData.glory_level, out pNextLvTxtData);
                                break;
                            }
                        }
                        // nNeedScore stays 0 when the score reaches every floor, which selects the
                        // fallback text below; if either text lookup fails, the label keeps its
                        // previous text.
                        if (nNeedScore > 0)
                        {
                            TxtData pTxtData = null;
                            AData<TxtData>.Dict.TryGetValue(90099318, out pTxtData);

                            if (pTxtData != null && pNextLvTxtData != null)
                            {
                                m_labNextInfoWarn.text = string.Format(pTxtData.Txt, pNextLvTxtData.Txt, nNeedScore);
                            }
                        }
                        else
                        {
                            TxtData pTxtData = null;
                            AData<TxtData>.Dict.TryGetValue(90099658, out pTxtData);
                            if (pTxtData != null)
                            {
                                m_labNextInfoWarn.text = pTxtData.Txt;
                            }
                        }
                    }
                }

                if (m_labSmallTeamScore != null)
                {
                    m_labSmallTeamScore.text = m_iUiLogic.MouldPlay.RoleInfo.DragonGroupMajorInfo.aGloryInfo.nGloryScore.ToString();
                }
            }

            // These handlers are bound whichever case above ran, including when neither root was
            // toggled.
            if (m_btnSmallTeamInvite != null)
            {
                ToolsForUI.AddClickEvent(m_btnSmallTeamInvite.gameObject, OnClickInvite);
            }
            
            if (m_btnJoinSmallTeam != null)
            {
                ToolsForUI.AddClickEvent(m_btnJoinSmallTeam.gameObject, OnClickJoin);
            }
        }

        private void OnClickInvite(GameObject aSender)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.SendInviteMsg();
            }
        }

        private void OnClickJoin(GameObject aSender)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.JoinTeam();
            }
        }

        /// <summary>
        /// Runs from SetUp and on every EventUpdateMatchingState; it stops the previous matching
        /// clock before deciding whether to start a new one.
        /// </summary>
        private void UpdateMatchingState()
        {
            // The owner object is created lazily on the first call and reused afterwards, so
            // StopAllSelf on it affects only the matching clock and not the season countdown
            // registered under this.
            if (aMatchingTimer == null)
            {
                aMatchingTimer = new object();
            }
            else
            {
                TimeCallBack.StopAllSelf(aMatchingTimer);
            }
            if (m_iUiLogic == null)
            {
                return;
            }
            // The two switches are kept opposite: the matching buttons show when idle and the
            // cancel button shows while matching.
            bool bMatching = m_iUiLogic.IsLadderMatching();
            if (m_uiTeamMatchingSwitch != null)
            {
                m_uiTeamMatchingSwitch.SetActive(!bMatching);
            }
            if (m_uiCancelMatchingSwitch != null)
            {
                m_uiCancelMatchingSwitch.SetActive(bMatching);
            }
            // Draws the elapsed time once immediately so the label is correct before the first
            // one-second tick.
            if (bMatching)
            {
                UpdateMatchingTime(null);
                TimeCallBack.BeginForNormalCallBack(aMatchingTimer, 1f, UpdateMatchingTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        /// <summary>
        /// Shows the time elapsed since nLadderMatchingStartTime, measured with CTools.TickCount
        /// and formatted by Get00_00TimeFormat.
        /// </summary>
        private void UpdateMatchingTime(object iTarget)
        {
            if (m_uiMatchingTime != null)
            {
                m_uiMatchingTime.text = CTools.Get00_00TimeFormat(CTools.TickCount() - m_iUiLogic.nLadderMatchingStartTime);
            }
        }

        private void CloseWindow(GameObject go)
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// Owner key for the matching clock's TimeCallBack registrations; null until
        /// UpdateMatchingState first runs.
        /// </summary>
        object aMatchingTimer;

        /// <summary>
        /// 左下角按钮
        /// </summary>
        private void LeftBtnClick()
        {
            if (m_uiBtnRanking != null)
            {
                UIEventListener.Get(m_uiBtnRanking).onClick = OnClickRanking;
            }
            if (m_uiBtnRecord != null)
            {
                UIEventListener.Get(m_uiBtnRecord).onClick = OnClickRecord;
            }
            if (m_uiBtnShop != null)
            {
                UIEventListener.Get(m_uiBtnShop).onClick = OnClickShop;
            }
        }

        /// <summary>
        /// Sets the mode icon, starts the season countdown and binds the matching, rule and cancel
        /// buttons.
        /// </summary>
        private void InitRightUi(LanderCampModel model)
        {
            if (model == null)
            {
                return;
            }
            if (m_uiLadderType != null)
            {
                SetIcon(m_uiLadderType, model.TemplatePattern.nNameIcon);
            }

            if (m_uiLadderSeasonTime != null)
            {
                m_uiLadderSeasonTime.gameObject.SetActive(true);
                // m_aEndTime must be assigned before the first UpdateTime call, because that call
                // picks its text based on it.
                m_aEndTime = m_iUiLogic.LadderOpenAndEndTime;
                UpdateTime(null);
                TimeCallBack.BeginForNormalCallBack(this, 1, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            if (m_uiBtnSingleMatching != null)
            {
                UIEventListener.Get(m_uiBtnSingleMatching).onClick = OnClickSingleMatching;
            }
            if (m_uiBtnTeamMatching != null)
            {
                UIEventListener.Get(m_uiBtnTeamMatching).onClick = OnClickTeamMatching;
            }
            if (m_uiBtnRule != null)
            {
                UIEventListener.Get(m_uiBtnRule).onClick = OnClickRule;
            }
            if (m_uiBtnCancelTeamMatching != null)
            {
                UIEventListener.Get(m_uiBtnCancelTeamMatching).onClick = OnClickCanelTeamMatching;
            }
        }


        /// <summary>
        /// 初始化赛季剩余时间
        /// </summary>
        /// <param name="iTarget"></param>
        private void UpdateTime(object iTarget)
        {
            // Remaining season seconds are LadderEndTime minus the server time truncated to int;
            // for example, an end of 1000 and a server time of 940 give 60. Once the result goes
            // negative it is clamped to 0 and the timers owned by this are stopped, which ends the
            // countdown.
            int nTime = m_iUiLogic.LadderEndTime - (int)m_iUiLogic.MouldPlay.Master.CurServerTime;
            if (nTime < 0)
            {
                nTime = 0;
                TimeCallBack.StopAllSelf(this);
            }

            // With an open/end range, the text combines the remaining time and the next open time;
            // without one, it shows only the next open time.
            if (m_aEndTime != null)
            {
                m_uiLadderSeasonTime.text = string.Format(CTools.GetTextByStrID(90092216), CTools.Get00_00TimeFormatBySeconds(nTime), CTools.GetTime00_00byStr(m_iUiLogic.LadderNextOpenTime));
            }
            else
            {
                m_uiLadderSeasonTime.text = CTools.GetTextByStrID(90097512, CTools.GetTime00_00byStr(m_iUiLogic.LadderNextOpenTime));
            }
        }

        /// <summary>
        /// 初始化左侧奖励部分
        /// </summary>
        private void InitAward(LanderCampModel model)
        {
            // Fills the season and week point labels, the battle reward counter and the session
            // reward items from the model.
            if (m_uiSeasonScoreText != null)
            {
                m_uiSeasonScoreText.text = model.CampSeasonPoint.ToString();
            }
            if (m_uiWeekScoreText != null)
            {
                m_uiWeekScoreText.text = model.CampWeekPoint.ToString();
            }
            if (m_uiBtnAwardDetails != null)
            {
                UIEventListener.Get(m_uiBtnAwardDetails).onClick = OnClickAwardDetails;
            }
            if (m_uiAwardNum != null && model.TemplatePattern != null)
            {
                // Shown as remaining over maximum, for example "2/5" when
                // nResidueBattleRewardCount is 2 and nMaxBattleRewardCount is 5.
                m_uiAwardNum.text = string.Format("{0}/{1}", model.nResidueBattleRewardCount, model.nMaxBattleRewardCount);
            }

            if (m_uiAwardSessionPar != null)
            {
                int[] arrItem = m_iUiLogic.GetMatchingAward();
                if (arrItem != null)
                {
                    GameObject go = null;
                    UiItemCommonPanel itemCommonPanel = null;
                    // Clears the items of any previous fill through the logic before a new list is
                    // built, so repeated setups do not stack items under the table.
                    ToolsForUI.ClearObjList(ref m_ltGameAwardPanel, m_iUiLogic);
                    m_ltGameAwardPanel = new List<GameObject>();
                    // At most three reward items are shown: an array of five IDs creates three
                    // items, and an array of two creates two.
                    for (int i = 0, iMax = arrItem.Length > 3 ? 3 : arrItem.Length; i < iMax; i++)
                    {
                        // Item creation goes through the logic cast to BomberUiLogicBase, and the
                        // same cast is assigned to each item's UiLogic.
                        go = (m_iUiLogic as BomberUiLogicBase).AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", m_uiAwardSessionPar.transform);
                        if (go != null)
                        {
                            itemCommonPanel = go.GetComponent<UiItemCommonPanel>();
                            if (itemCommonPanel != null)
                            {
                                itemCommonPanel.gameObject.SetActive(true);
                                itemCommonPanel.UiLogic = m_iUiLogic as BomberUiLogicBase;
                                itemCommonPanel.Setup(arrItem[i], 0);
                                itemCommonPanel.EventOnSelected = OnClickSelectedItem;
                            }
                            m_ltGameAwardPanel.Add(go);
                        }
                    }
                }
                // Runs even when GetMatchingAward returns null, so the table is laid out for
                // whatever children it has.
                m_uiAwardSessionPar.Reposition();
            }
        }

        /// <summary>
        /// Clears the item's toggle so it does not stay selected, then passes the item's Meta to
        /// the logic.
        /// </summary>
        private void OnClickSelectedItem(UiItemCommonPanel panel)
        {
            if (panel.uiToggle != null)
            {
                panel.uiToggle.Set(false);
            }
            m_iUiLogic.OnClickItem(panel.CellData.Meta);
        }

        /// <summary>
        /// Each click handler below forwards only its button type to ClickBtnToWindow.
        /// </summary>
        private void OnClickCanelTeamMatching(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.elander_cancelTeamMatching);
        }

        private void OnClickAwardDetails(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.elander_matchDetails);
        }

        private void OnClickSingleMatching(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.elander_idvmatching);
        }

        private void OnClickTeamMatching(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.elander_teamMatching);
        }

        private void OnClickRule(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.elander_rule);
        }

        private void OnClickShop(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.elander_shop);
        }

        private void OnClickRecord(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.elander_record);
        }

        private void OnClickRanking(GameObject go)
        {
            m_iUiLogic.ClickBtnToWindow(ELanderBtnType.elander_rank);
        }

    }
}
