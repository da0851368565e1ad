/*
 * Popup that hands a task to the CTaskAutoSystem singleton for automatic pathing. Side tasks wait
 * until InMain(true) holds; _checkMain tracks the wait, and Update or Resume retries the start.
 * Other task types start at once. Pausing or stopping exits the auto system unless the start is
 * still waiting. Update finishes the popup when the task fails, is submitted or has no status, or
 * when the auto system has no TaskDo.
 */
using RENLABEX.Data;
using RENLABEX.Engine;


namespace RENLABEX.Game.Manager
{
    /// <summary>
    /// 弹出任务 自动寻路
    /// </summary>
    public class PopupTaskAuto : PopupBase
    {
        CTaskInfo m_aCTaskInfo;
        public CTaskInfo aCTaskInfo
        {
            set { m_aCTaskInfo = value; }
        }
        /// <summary>
        /// True while a side task's start is waiting for the main UI; the auto system has not been
        /// given the task yet.
        /// </summary>
        bool _checkMain;
        protected override void Start()
        {
            base.Start();
            // With no task info or no task data, nothing is started and _checkMain stays false.
            if (m_aCTaskInfo != null)
            {
                if (m_aCTaskInfo.aTaskData != null)
                {
                    if (m_aCTaskInfo.aTaskData.propData.eType == E_TaskType.SIDE)  //支线任务
                    {
                        if (UILogicManager.Instance.InMain(true))
                        {
                            Singleton<CTaskAutoSystem>.Instance.ChangeTask(m_aCTaskInfo);
                        }
                        else
                        {
                            _checkMain = true;
                        }
                    }
                    else
                    {
                        Singleton<CTaskAutoSystem>.Instance.ChangeTask(m_aCTaskInfo);
                    }
                }
            }
        }
        protected override void Pause()
        {
            base.Pause();
            // Exit is skipped while waiting, since ChangeTask has not been called yet.
            if (_checkMain == false)
            {
                Singleton<CTaskAutoSystem>.Instance.Exit();
            }
        }

        protected override void Resume()
        {
            base.Resume();
            if (_checkMain)
            {
                if (UILogicManager.Instance.InMain(true))
                {
                    Singleton<CTaskAutoSystem>.Instance.ChangeTask(m_aCTaskInfo);
                    _checkMain = false;
                }
            }
            else
            {
                // Resuming reissues ChangeTask, because Pause made the auto system exit.
                Singleton<CTaskAutoSystem>.Instance.ChangeTask(m_aCTaskInfo);
            }
        }
        protected override void Stop()
        {
            if (_checkMain == false)
            {
                Singleton<CTaskAutoSystem>.Instance.Exit();
            }
        }
        public override void Update()
        {
            // These task states end the popup before any other check, even while the start is
            // still waiting.
            if (m_aCTaskInfo.eStatus == E_TaskStatus.Fail || m_aCTaskInfo.eStatus == E_TaskStatus.Submited || m_aCTaskInfo.eStatus == E_TaskStatus.None)
            {
                StopRun();
                return;
            }
            if (_checkMain)
            {
                if (UILogicManager.Instance.InMain(true))
                {
                    Singleton<CTaskAutoSystem>.Instance.ChangeTask(m_aCTaskInfo);
                    _checkMain = false;
                }
                return;
            }
            if (this.Status == E_STATUS.Runing)
            {
                // A null TaskDo means the auto system is no longer working on a task, so the popup
                // finishes.
                if (Singleton<CTaskAutoSystem>.Instance.TaskDo == null)
                {
                    StopRun();
                    return;
                }
            }
        }
    }
}
