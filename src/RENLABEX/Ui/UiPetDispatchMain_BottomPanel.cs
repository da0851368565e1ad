/*
 * Drives the bottom bar of the dispatch main window from the status of the current dispatch task.
 * The owner calls Init with the window logic, then UpdateData whenever the task changes.
 * UpdateData shows one of three state groups (accept, in progress, claim rewards), wires the three
 * buttons and restarts the countdown through UpdateRefreshTime. While the task is dispatching, a
 * repeating one-second timer calls OnTimeUpdate to rewrite the remaining-time label until it
 * reaches zero. The button handlers read CurrentDispatchVO and the chosen pets from the shared
 * logic and send the matching requests. Release stops the timer and drops the logic.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// <see cref="UiPetDispatchMain"/> 底部信息面板。
    /// </summary>
    public class UiPetDispatchMain_BottomPanel : NGUIPanelBase
    {
        #region UI字段

        #region 状态相关
        [SerializeField]
        [Tooltip("状态-接受任务状态")]
        private GameObject m_acceptStateGo;

        [SerializeField]
        [Tooltip("状态-任务进行中")]
        private GameObject m_dispatchingStateGo;

        [SerializeField]
        [Tooltip("状态-领取奖励")]
        private GameObject m_getRewardsStateGo;

        [SerializeField]
        [Tooltip("接取任务按钮")]
        private UIButton m_acceptBtn;

        [SerializeField]
        [Tooltip("取消任务按钮")]
        private UIButton m_cancelBtn;

        [SerializeField]
        [Tooltip("剩余时间")]
        private UILabel m_remainTimeLabel;

        [SerializeField]
        [Tooltip("领取奖励按钮")]
        private UIButton m_getRewardsBtn;

        #endregion
        #endregion

        /// <summary>
        /// Shared window logic. Every method returns early while it or its CurrentDispatchVO is
        /// null, so Init must run before UpdateData, and no handler acts after Release.
        /// </summary>
        private UiPetDispatchMainLogic m_UILogic;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(UiPetDispatchMainLogic uiLogic)
        {
            m_UILogic = uiLogic;
        }

        /// <summary>
        /// 更新数据(VO中包含本次派遣的状态和已选中的宠物)
        /// </summary>
        public void UpdateData(PetDispatchItemVO vo)
        {
            if (m_UILogic == null || m_UILogic.CurrentDispatchVO == null)
            {
                return;
            }

            // A null vo hides all three state groups and returns before the buttons and the timer
            // are touched, so a countdown already running keeps running.
            if (vo == null)
            {
                ToolsForUI.FastSetActive(m_acceptStateGo, false);
                ToolsForUI.FastSetActive(m_dispatchingStateGo, false);
                ToolsForUI.FastSetActive(m_getRewardsStateGo, false);
                return;
            }

            // Statuses other than the four handled below leave the state groups as they were, but
            // the buttons are still wired and the timer is refreshed.
            if (vo.status == DispatchStatus.DS_ACCEPT_BASE)
            {
                ToolsForUI.FastSetActive(m_acceptStateGo, true);
                ToolsForUI.FastSetActive(m_dispatchingStateGo, false);
                ToolsForUI.FastSetActive(m_getRewardsStateGo, false);

                // 是否达成硬性条件
                bool bGray = UIPetDispatchUtils.IsHardConditionOK(m_UILogic.CurrentDispatchVO, m_UILogic.CurrentChoosedPetArr) == false;
                // The accept button is grayed when UIPetDispatchUtils.IsHardConditionOK returns
                // false for the current task and the chosen pet array.
                ToolsForUI.SetBtnGray2(m_acceptBtn.gameObject, bGray);
            }
            else if (vo.status == DispatchStatus.DS_DISPATCHING)
            {
                ToolsForUI.FastSetActive(m_acceptStateGo, false);
                ToolsForUI.FastSetActive(m_dispatchingStateGo, true);
                ToolsForUI.FastSetActive(m_getRewardsStateGo, false);
            }
            else if (vo.status == DispatchStatus.DS_ACCEPT_HARD)
            {
                ToolsForUI.FastSetActive(m_acceptStateGo, false);
                ToolsForUI.FastSetActive(m_dispatchingStateGo, false);
                ToolsForUI.FastSetActive(m_getRewardsStateGo, true);
                // Only DS_ACCEPT_HARD leaves the claim button ungrayed; DS_FAIL and DS_ACCEPT_ALL
                // show the same group with the button grayed, and OnGetRewardsClick also refuses
                // them.
                ToolsForUI.SetBtnGray2(m_getRewardsBtn.gameObject, false);
            }
            else if (vo.status == DispatchStatus.DS_FAIL || vo.status == DispatchStatus.DS_ACCEPT_ALL)
            {
                ToolsForUI.FastSetActive(m_acceptStateGo, false);
                ToolsForUI.FastSetActive(m_dispatchingStateGo, false);
                ToolsForUI.FastSetActive(m_getRewardsStateGo, true);
                ToolsForUI.SetBtnGray2(m_getRewardsBtn.gameObject, true);
            }

            ToolsForUI.AddClickEvent(m_acceptBtn, OnAcceptClick);
            ToolsForUI.AddClickEvent(m_cancelBtn, OnCancelClick);
            ToolsForUI.AddClickEvent(m_getRewardsBtn, OnGetRewardsClick);

            // Runs after every UpdateData that gets past the null checks, so the countdown always
            // follows the current task's status.
            UpdateRefreshTime();
        }

        // 定时更新所选任务刷新时间提示
        private void UpdateRefreshTime()
        {
            if (m_UILogic == null || m_UILogic.CurrentDispatchVO == null)
            {
                return;
            }
            // Stopping every timer this panel owns comes first, so repeated calls never leave two
            // repeating timers updating the label.
            ClearCallbackInfo();

            if (m_UILogic.CurrentDispatchVO.status != DispatchStatus.DS_DISPATCHING)
            {
                return;
            }

            // Repeats every second; the direct call below fills the label at once instead of
            // leaving it stale until the first tick.
            TimeCallBack.BeginForNormalCallBack(this, 1f, OnTimeUpdate, TimeCallBack.E_Style.E_Style_Repeat);
            OnTimeUpdate(this);
        }

        private void ClearCallbackInfo()
        {
            TimeCallBack.StopAllSelf(this);
        }

        private void OnTimeUpdate(object iTarget)
        {
            if (m_UILogic == null || m_UILogic.CurrentDispatchVO == null)
            {
                return;
            }

            PetDispatchItemVO vo = m_UILogic.CurrentDispatchVO;
            // Remaining seconds are surplusTime minus the real time elapsed since
            // surplusTimeStart; for example, surplusTime 3725 with 25 s elapsed gives 3700 s.
            float runTime = Time.realtimeSinceStartup - vo.surplusTimeStart;
            runTime = vo.surplusTime - runTime;

            // Below one second the label shows zero and the timer stops; it restarts only when
            // UpdateRefreshTime runs again.
            if (runTime < 1f)
            {
                string sTimeStr = "00:00:00";
                m_remainTimeLabel.text = CTools.GetTextByStrID(90171849, sTimeStr);

                ClearCallbackInfo();
            }
            else
            {
                TimeSpan timeSpan = TimeSpan.FromMilliseconds(runTime * 1000);
                // Hours come from TotalHours cast to int, so values longer than a day stay in the
                // hours field: 3700 s prints 01:01:40 and 90000 s prints 25:00:00.
                string sTimeStr = string.Format("{0:D2}:{1:D2}:{2:D2}", (int) timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
                m_remainTimeLabel.text = CTools.GetTextByStrID(90171849, sTimeStr);
            }
        }

        /// <summary>
        /// 接取派遣任务
        /// </summary>
        private void OnAcceptClick(GameObject go)
        {
            if (m_UILogic == null || m_UILogic.CurrentDispatchVO == null)
            {
                return;
            }
            // Sends the current task id together with the chosen pet array held by the window
            // logic.
            m_UILogic.Send_CAcceptDispatch2023(m_UILogic.CurrentDispatchVO.id, m_UILogic.CurrentChoosedPetArr);
        }

        /// <summary>
        /// 取消派遣任务
        /// </summary>
        private void OnCancelClick(GameObject go)
        {
            if (m_UILogic == null || m_UILogic.CurrentDispatchVO == null)
            {
                return;
            }
            // The waive request is sent only from the confirm callback of the ask box, never
            // straight from the click.
            UiMessageBoxLogic uiLogic = new UiMessageBoxLogic();
            UiMessageBoxLogic.DelegateBtnCallBack delegateBtnCallBack = () =>
            {
                // The id is read when the player confirms, so it is the id of whichever task is
                // current at that moment.
                m_UILogic.Send_CDispatchWaive2027(m_UILogic.CurrentDispatchVO.id);
            };
            uiLogic.OpenAskBox(CTools.GetTextByStrID(90171854), delegateBtnCallBack, string.Empty);
        }

        /// <summary>
        /// 领取派遣奖励
        /// </summary>
        private void OnGetRewardsClick(GameObject go)
        {
            if (m_UILogic == null || m_UILogic.CurrentDispatchVO == null)
            {
                return;
            }

            // Rewards are claimed only in DS_ACCEPT_HARD, the only state in which UpdateData
            // leaves this button ungrayed.
            if (m_UILogic.CurrentDispatchVO.status != DispatchStatus.DS_ACCEPT_HARD)
            {
                return;
            }

            //初始化临时标签页
            m_UILogic.SetTempSelectIndex();//此处必须在服务器返回前清空否则变量没值
            m_UILogic.Send_CGetDispatchReward2025(m_UILogic.CurrentDispatchVO.id);
        }

        public override void Release()
        {
            base.Release();
            // Once the timer is stopped and the logic is null, every handler and timer path
            // returns early.
            ClearCallbackInfo();
            m_UILogic = null;
        }
    }
}
