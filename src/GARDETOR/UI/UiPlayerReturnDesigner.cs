/*
 * Drives the returning-player activity window. It has three toggles, each paired with a sub-panel,
 * and keeps at most one sub-panel live at a time. It also shows a countdown label toward the
 * activity end. Init casts the shared UiLogic, opens the reward sub-panel as the default page,
 * wires the toggle and close handlers, then works out the remaining time. SetUpTime turns on
 * Update's roughly once-per-second refresh only while time is still left. Release tears down the
 * live sub-panel and resets the countdown state, so a later Init starts fresh.
 */
using System;
using UnityEngine;
using RENLABEX.Ui;
using LiteExtra;
using GARDETOR.UI;
using RENLABEX.Game;

namespace GARDETOR.UI
{
    public class UiPlayerReturnDesigner : NGUIDesignerBase
    {
        [SerializeField][Header("活动时间")]
        UILabel m_uiTimeL;

        [SerializeField][Header("UItoggle- 回归豪礼")]
        UIToggle m_uiToggleReturnReward;

        [SerializeField][Header("UItoggle- 专属礼包")]
        UIToggle m_uiToggleExclusiveGift;

        [SerializeField][Header("UItoggle- 回归绑定")]
        UIToggle m_uiToggleReturnBind;

        [SerializeField][Header("回归豪礼面板")]
        UiReturnRewardPanel m_uiReturnRewardPanel;

        [SerializeField][Header("专属礼包面板")]
        UiExclusiveGiftPanel m_uiExclusiveGiftPanel;

        [SerializeField][Header("回归绑定面板")]
        UiReturnBindPanel m_uiReturnBindPanel;

        [SerializeField][Header("关闭按钮")]
        GameObject m_uiBtnClose;

        [SerializeField][Header("关闭按钮 （包括回流活动主面板）")]
        GameObject m_uiBtnCloseAll;

        private UiPlayerReturnLogic m_uiLogic;

        /// <summary>
        /// The sub-panel currently shown, null until the first switch; SwitchToggle releases and
        /// hides it before activating the next one.
        /// </summary>
        private NGUIPanelBase m_uiCurPanel;

        /// <summary>
        /// Both are converted from millisecond timestamps; aEnd is fixed by SetUpTime, while aNow
        /// is refreshed on each countdown tick.
        /// </summary>
        DateTime aNow;
        DateTime aEnd;
        /// <summary>
        /// Set through the time-left helper's ref argument once the end is reached; it stops the
        /// ticking and swaps in the finished text.
        /// </summary>
        bool isFinish;

        /// <summary>
        /// Gate for Update: it is true only while a countdown is visible and unfinished.
        /// </summary>
        bool bstarttick = false;
        /// <summary>
        /// Seconds left until the next label refresh; Update counts it down by frame time.
        /// </summary>
        float timeSpace = 1;

        public override void Init()
        {
            // The explicit cast throws for a logic of any other type, so this designer must be
            // opened by a UiPlayerReturnLogic.
            m_uiLogic = (UiPlayerReturnLogic)UiLogic;

            if (m_uiToggleReturnReward != null)
            {
                m_uiToggleReturnReward.Set(true);
                // Called directly rather than through a click, so the reward sub-panel is
                // initialised and shown as the default page.
                OnReturnRewardToggleClick(null);
            }

            ToolsForUI.AddClickEvent(m_uiToggleReturnReward, new UIEventListener.VoidDelegate(OnReturnRewardToggleClick));
            ToolsForUI.AddClickEvent(m_uiToggleExclusiveGift, new UIEventListener.VoidDelegate(OnExclusiveGiftToggleClick));
            ToolsForUI.AddClickEvent(m_uiToggleReturnBind, new UIEventListener.VoidDelegate(OnReturnBindToggleClick));

            ToolsForUI.AddClickEvent(m_uiBtnClose, new UIEventListener.VoidDelegate(OnCloseBtnClick));
            ToolsForUI.AddClickEvent(m_uiBtnCloseAll, new UIEventListener.VoidDelegate(OnCloseAllBtnClick));

            // SetUpTime reads m_uiLogic.BackflowReturnInfo, so it has to come after the cast
            // above.
            SetUpTime();

            base.Init();
        }

        void OnReturnRewardToggleClick(GameObject go)
        {
            if(m_uiToggleReturnReward != null)
            {
                m_uiToggleReturnReward.Set(true);
            }

            SwitchToggle(m_uiReturnRewardPanel);
        }

        void OnExclusiveGiftToggleClick(GameObject go)
        {
            if (m_uiToggleExclusiveGift != null)
            {
                m_uiToggleExclusiveGift.Set(true);
            }

            SwitchToggle(m_uiExclusiveGiftPanel);
        }

        void OnReturnBindToggleClick(GameObject go)
        {
            if (m_uiToggleReturnBind != null)
            {
                m_uiToggleReturnBind.Set(true);
            }

            SwitchToggle(m_uiReturnBindPanel);
        }

        void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        void OnCloseAllBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.UIBackflowActivityLogic.Close();
                m_uiLogic.Close();
            }
        }

        /// <summary>
        /// The old panel is released before it is hidden so it drops its event subscriptions. The
        /// new panel gets the logic before Init because its Init casts UiLogic. Choosing the panel
        /// already shown releases it and then re-initialises it.
        /// </summary>
        void SwitchToggle(NGUIPanelBase curPanel)
        {
            //关闭当前toggle面板
            if (m_uiCurPanel != null)
            {
                m_uiCurPanel.Release();
                CTools.SetActive(m_uiCurPanel.gameObject, false);
            }

            CTools.SetActive(curPanel.gameObject, true);
            curPanel.UiLogic = m_uiLogic;
            curPanel.Init();

            m_uiCurPanel = curPanel;
        }

        void SetUpTime()
        {
            aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            aEnd = CTools.ConvertIntMsDateTime(m_uiLogic.BackflowReturnInfo.EndTime);

            if (m_uiTimeL != null)
            {
                // TimeSpan.Days counts whole days. An end 400 days away therefore hides the label,
                // while one 10 days away shows a countdown.
                if ((aEnd - aNow).Days > 365)
                {
                    ToolsForUI.FastSetActive(m_uiTimeL, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_uiTimeL, true);
                    // The helper formats the remaining time and sets isFinish when none is left;
                    // in that case the finished text replaces it and no ticking starts.
                    m_uiTimeL.text = CTools.GetTextByStrID(90190136, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                    if (isFinish)
                    {
                        m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    }
                    else
                    {
                        bstarttick = true;
                    }
                }
            }
        }

        public override void Release()
        {
            if (m_uiLogic != null)
            {
                // Reset so that a reopened window does not tick before SetUpTime decides again.
                bstarttick = false;
                isFinish = false;
                timeSpace = 1;

                //关闭当前toggle面板
                if (m_uiCurPanel != null)
                {
                    m_uiCurPanel.Release();
                }
            }
            base.Release();
        }

        void Update()
        {
            if(!bstarttick)
            {
                return;
            }

            // timeSpace starts at 1, so about one second of frames passes between refreshes. At 60
            // fps, roughly 60 frames decrement it, and then one frame resets it and refreshes the
            // label.
            if(timeSpace <= 0)
            {
                timeSpace = 1f;

                aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);

                if (m_uiTimeL != null)
                {
                    m_uiTimeL.text = CTools.GetTextByStrID(90190136, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                }

                // Once the end is reached the label shows the finished text and the gate closes,
                // so Update does nothing more until the next Init.
                if(isFinish)
                {
                    m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    bstarttick = false;
                }
            }
            else
            {
                timeSpace -= Time.deltaTime;
            }
        }
    }
}
