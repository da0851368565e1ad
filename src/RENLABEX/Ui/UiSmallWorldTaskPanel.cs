/*
 * Shows one world task's name and target in two labels and, while monitoring, redraws them on each
 * task update. When the task reaches Submited, it raises EventWrorldTaskFinish. Setup binds a task
 * and fills the labels but does not subscribe, so StartMonitorTaskChange must follow Setup for
 * updates to arrive. m_bMonitor records whether OnUpdate is attached to the bound task's
 * EventUpdate.
 */
using System;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 主界面左侧任务列表里的世界任务：名字和目标，任务更新时刷新，完成时通知
    /// </summary>
    public class UiSmallWorldTaskPanel : UiSmallTaskPanelParent
    {
        [SerializeField, Tooltip("任务名字")]
        private UILabel m_uiLabelName = null;
        [SerializeField, Tooltip("任务目标")]
        private UILabel m_uiLabelTarget = null;

        /// <summary>
        /// 世界任务完成
        /// </summary>
        public Action<CTaskInfo> EventWrorldTaskFinish;

        private UiMainWndLeftLogic m_uiMainWndLogic;
        private CTaskInfo m_aTaskInfo;
        private bool m_bMonitor = false;

        public CTaskInfo TaskInfo { get { return m_aTaskInfo; } }

        public void InitLogic(UiMainWndLeftLogic uiMainWndLogic)
        {
            m_uiMainWndLogic = uiMainWndLogic;
            Init();
        }

        public override void Release()
        {
            StopMonitorTaskChange();
            m_aTaskInfo = null;
            EventWrorldTaskFinish = null;
            base.Release();
        }

        public void Setup(CTaskInfo aTaskInfo)
        {
            if (aTaskInfo == null)
            {
                return;
            }
            // The old task is unsubscribed before the swap, so its updates stop reaching this
            // panel. Monitoring stays off until StartMonitorTaskChange is called again.
            StopMonitorTaskChange();
            m_aTaskInfo = aTaskInfo;
            SetupDetial();
        }

        /// <summary>
        /// 开始监听任务变化：刷新显示，任务提交后通知
        /// </summary>
        public void StartMonitorTaskChange()
        {
            // m_bMonitor stops a second call from attaching OnUpdate twice, which would redraw
            // twice per update.
            if (m_aTaskInfo == null || m_bMonitor)
            {
                return;
            }
            m_aTaskInfo.EventUpdate += OnUpdate;
            m_bMonitor = true;
        }

        private void StopMonitorTaskChange()
        {
            if (m_aTaskInfo != null && m_bMonitor)
            {
                m_aTaskInfo.EventUpdate -= OnUpdate;
            }
            // Reset even when no task is bound, so a later start can subscribe again.
            m_bMonitor = false;
        }

        private void OnUpdate()
        {
            if (m_aTaskInfo == null)
            {
                return;
            }
            if (m_aTaskInfo.eStatus == E_TaskStatus.Submited)
            {
                CTaskInfo aTaskInfo = m_aTaskInfo;
                // Listening stops before the event is raised, so one Submited task reports finish
                // at most once until monitoring restarts.
                StopMonitorTaskChange();
                if (EventWrorldTaskFinish != null)
                {
                    EventWrorldTaskFinish(aTaskInfo);
                }
                return;
            }
            SetupDetial();
        }

        private void SetupDetial()
        {
            // Missing task data leaves the labels showing whatever they held before.
            if (m_aTaskInfo.aTaskData == null || m_aTaskInfo.aTaskData.propData == null)
            {
                return;
            }
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = m_aTaskInfo.aTaskData.propData.namei18nTxt;
            }
            if (m_uiLabelTarget != null)
            {
                m_uiLabelTarget.text = m_aTaskInfo.GetTarget();
            }
        }
    }
}
