/*
 * Runs the expedition main screen: opponent cards, remaining challenges, a season countdown and a
 * cumulative chest, with every button handed to UiNewExpeditionLogic. Init casts the logic and
 * stops early if the cast fails, then inits each card panel with the shared UiLogic, subscribes to
 * three logic events and binds the buttons; ShowFinished draws the header info and then the cards,
 * and Release releases the panels and unsubscribes. Later changes come only through the events: a
 * window refresh always redraws the cards and redraws the header unless flagged as a play refresh,
 * a chest change redraws the header, and a bought challenge updates only the count label.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

//遗迹之战
namespace RENLABEX.Ui
{
    public class UiNewExpeditionDesigner : NGUIDesignerBase
    {
        [SerializeField][Header("卡片列表")]
        UiNewExpeditionLevelPanel[] m_uiRolePanels = null;
        [SerializeField][Tooltip("赛季时间提示")]
        UILabel m_uiSeasonTip = null;
        [SerializeField][Tooltip("剩余挑战次数")]
        UILabel m_uiFightNum;

        [Header("累计次数宝箱")]
        [SerializeField][Tooltip("宝箱未领取时icon(有点击collider)")]
        GameObject m_uiBoxClick = null;
        [SerializeField][Tooltip("宝箱可领取提示动画")]
        TweenRotation m_uiCanGet = null;
        [SerializeField][Tooltip("宝箱已领取图片")]
        GameObject m_uiIconGot = null;
        [SerializeField][Tooltip("宝箱红点")]
        GameObject m_objRedPoint;
        [SerializeField][Tooltip("宝箱当前状态")]
        UILabel m_uiPoint = null;

        [Header("按钮")]
        [SerializeField][Tooltip("返回按钮")]
        GameObject m_btnReturn;
        [SerializeField][Tooltip("查看规则")]
        GameObject m_btnHelp;
        [SerializeField][Tooltip("排行")]
        GameObject m_objRank;
        [SerializeField][Tooltip("奖励")]
        GameObject m_objReward;
        [SerializeField][Tooltip("商店")]
        GameObject m_objShop;
        [SerializeField][Tooltip("战绩")]
        GameObject m_objRecord;
        [SerializeField][Tooltip("加挑战次数按钮")]
        GameObject m_objMoreFightNum;
        [SerializeField][Tooltip("换一批按钮")]
        GameObject m_objRefreshMatch;
        [SerializeField][Tooltip("冥玺按钮")]
        UiMainWndFuncButtonPanle m_uiBtnMingXi = null;

        /// <summary>
        /// Null when UiLogic is not a UiNewExpeditionLogic, in which case Init returns before any
        /// panel init, subscription or button binding.
        /// </summary>
        UiNewExpeditionLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            m_iUiLogic = UiLogic as UiNewExpeditionLogic;
            if (m_iUiLogic == null) return;
            if (m_uiRolePanels != null && m_uiRolePanels.Length > 0)
            {
                for (int i = 0; i < m_uiRolePanels.Length; i++)
                {
                    if (m_uiRolePanels[i] != null)
                    {
                        // Each card gets the shared UiLogic before its own Init, because the card
                        // casts it there to reach the expedition logic.
                        m_uiRolePanels[i].UiLogic = UiLogic;
                        m_uiRolePanels[i].Init();
                    }
                }
            }

            if (m_uiBtnMingXi != null)
            {
                m_uiBtnMingXi.SetData(m_iUiLogic.MoudlePlay.UIMainWnd);
            }

            m_iUiLogic.EventWndRefresh += HandleRefreshUi;
            m_iUiLogic.EventBoxRewardRefresh += HandleGetReward;
            m_iUiLogic.EvenBuyChallengeNumRefresh += HandleChallengeNumChange;

            ToolsForUI.AddClickEvent(m_btnReturn, OnClickClose);
            ToolsForUI.AddClickEvent(m_btnHelp, OnClickHelp);
            ToolsForUI.AddClickEvent(m_objRank, OnClickRank);
            ToolsForUI.AddClickEvent(m_objReward, OnClickReward);
            ToolsForUI.AddClickEvent(m_objShop, OnClickShop);
            ToolsForUI.AddClickEvent(m_objRecord, OnClickRecord);
            ToolsForUI.AddClickEvent(m_objMoreFightNum, OnGetMoreChallenge);
            ToolsForUI.AddClickEvent(m_objRefreshMatch, OnClickRefreshMatch);
            ToolsForUI.AddClickEvent(m_uiBoxClick, OnClickBox);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Header first, then cards; both read NewExpeditionProgressInfo from the logic as it
            // stands when the show finishes.
            InitUiInfo();
            SetUpLevelList();
        }

        public override void Release()
        {
            if (m_uiRolePanels != null && m_uiRolePanels.Length > 0)
            {
                for (int i = 0; i < m_uiRolePanels.Length; i++)
                {
                    if (m_uiRolePanels[i] != null)
                    {
                        m_uiRolePanels[i].Release();
                    }
                }
            }

            // The same handler references as in Init are removed, so each subscription is undone.
            m_iUiLogic.EventWndRefresh -= HandleRefreshUi;
            m_iUiLogic.EventBoxRewardRefresh -= HandleGetReward;
            m_iUiLogic.EvenBuyChallengeNumRefresh -= HandleChallengeNumChange;
            base.Release();
        }

        void HandleGetReward()
        {
            InitUiInfo();
        }

        /// <summary>
        /// With bIsPlayRefresh true only the cards are redrawn and the count, countdown and chest
        /// keep their current display.
        /// </summary>
        void HandleRefreshUi(bool bIsPlayRefresh)
        {
            if (!bIsPlayRefresh) InitUiInfo();
            SetUpLevelList();
        }

        void HandleChallengeNumChange()
        {
            // Shown as current count over the configured fight_num, e.g. 3 and 5 give "3/5".
            SetLabelText(m_uiFightNum, m_iUiLogic.NewExpeditionProgressInfo.ChallengeNum + "/" + ExpeditionConfigData.Get().fight_num);
        }

        void InitUiInfo()
        {
            SetLabelText(m_uiFightNum, m_iUiLogic.NewExpeditionProgressInfo.ChallengeNum + "/" + ExpeditionConfigData.Get().fight_num);
            if (m_iUiLogic.NewExpeditionProgressInfo.CurSeasonData != null)
            {
                // During the rest phase the countdown targets reset_time, otherwise ent_time; the
                // string is parsed with Convert.ToDateTime and turned by CTools.GetUTCTime into a
                // value compared against server time in milliseconds.
                var dtTime = Convert.ToDateTime(m_iUiLogic.NewExpeditionProgressInfo.IsRest ? m_iUiLogic.NewExpeditionProgressInfo.CurSeasonData.reset_time : m_iUiLogic.NewExpeditionProgressInfo.CurSeasonData.ent_time);
                var utcTime = CTools.GetUTCTime(dtTime);
                // A target already passed clamps to 0, so the tip never shows negative days.
                var disTime = utcTime - CGameMaster.Instance.CurServerTimeMS > 0 ? utcTime - CGameMaster.Instance.CurServerTimeMS : 0;
                // 86400000 ms is one day and integer division drops the remainder, e.g. 129600000
                // ms (1.5 days) shows 1.
                var days = disTime / 86400000L;
                // Rest phase and running season use different text IDs, each formatted with the
                // same day count.
                if (m_iUiLogic.NewExpeditionProgressInfo.IsRest)
                {
                    SetLabelText(m_uiSeasonTip, CTools.GetTextByStrID(90200325, days));
                }
                else
                {
                    SetLabelText(m_uiSeasonTip, CTools.GetTextByStrID(90200257, days));
                }
            }

            // The chest is drawn in its state: claimed shows the got icon instead of the click
            // icon, and claimable shows the red dot and the shake tween (its rotation reset first).
            var eRewardState = m_iUiLogic.NewExpeditionProgressInfo.eRewardState;
            CommonDesigner.SetObjectVisable(m_uiIconGot, eRewardState == E_ExpeditionChestRewardState.Got);
            CommonDesigner.SetObjectVisable(m_uiBoxClick, eRewardState != E_ExpeditionChestRewardState.Got);
            CommonDesigner.SetObjectVisable(m_objRedPoint, eRewardState == E_ExpeditionChestRewardState.CanGet);
            if (m_uiCanGet != null)
            {
                m_uiCanGet.transform.localRotation = Quaternion.identity;
                m_uiCanGet.enabled = eRewardState == E_ExpeditionChestRewardState.CanGet;
            }
        }

        /// <summary>
        /// Card i shows ltInfo[i] only while i is below the info count, e.g. 3 infos with 4 panels
        /// hide the fourth panel, and infos beyond the panel count are not shown; each card decides
        /// in its own SetUp whether to reload its model and replay tweens.
        /// </summary>
        void SetUpLevelList()
        {
            if (m_iUiLogic.NewExpeditionProgressInfo != null)
            { 
                List<CNewExpeditionLevelInfo> ltInfo = m_iUiLogic.NewExpeditionProgressInfo.LtExpeditionLevelInfos;
                if (ltInfo != null)
                {
                    var nCount = ltInfo.Count;
                    if (m_uiRolePanels != null && m_uiRolePanels.Length > 0)
                    {
                        for (int i = 0; i < m_uiRolePanels.Length; i++)
                        {
                            CommonDesigner.SetObjectVisable(m_uiRolePanels[i], i < nCount);
                            if (i < nCount && m_uiRolePanels[i] != null)
                            {
                                m_uiRolePanels[i].SetUp(ltInfo[i]);
                            }
                        }
                    }
                }
            }
        }

        void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }

        void OnClickHelp(GameObject go)
        {
            m_iUiLogic.OpenHelp();
        }

        void OnClickRank(GameObject go)
        {
            m_iUiLogic.OnClickRanking();
        }

        void OnClickReward(GameObject go)
        {
           m_iUiLogic.OnClickSeasonReward();
        }

        void OnClickShop(GameObject go)
        {
            m_iUiLogic.OnClickShop();
        }

        void OnClickRecord(GameObject go)
        {
            m_iUiLogic.OnClickRecord();
        }

        void OnGetMoreChallenge(GameObject go)
        {
            m_iUiLogic.GetMoreChallenge();
        }

        void OnClickRefreshMatch(GameObject go)
        {
          // Requests expedition info with true; this handler redraws nothing itself, the cards
          // change only when the logic raises EventWndRefresh.
          m_iUiLogic.SendRequestExpeditionInfoMsg(true);
        }

        void OnClickBox(GameObject go)
        {
            // The click icon is hidden once the chest is claimed, so this fires only while the
            // chest is unclaimed.
            m_iUiLogic.OnOpenTipWnd();
        }
    }
}
