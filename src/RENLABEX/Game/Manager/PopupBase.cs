/*
 * Base lifecycle for one queued popup: a status machine of Pending, Runing, Pausing and Finish.
 * The public StartRun, PauseRun and StopRun move the status and call the protected Start, Resume,
 * Pause and Stop hooks, which subclasses override to open or close their UI. A manager ticks
 * Update on the current popup. Subclasses call StopRun from Update once their UI is gone, so the
 * popup reaches Finish.
 */
namespace RENLABEX.Game.Manager
{

    /// <summary>
    /// 弹出窗口基类
    /// </summary>
    public class PopupBase
    {
        //状态机
        public enum E_STATUS
        {
            /// <summary>
            /// 等待
            /// </summary>
            Pending = 0,
            /// <summary>                               
            /// 运行
            /// </summary>
            Runing,
            /// <summary>                               
            /// 暂停
            /// </summary>
            Pausing,
            /// <summary>
            /// 已完成
            /// </summary>
            Finish,


        };
        private E_STATUS m_status;
        public E_STATUS Status
        {
            get { return m_status; }
        }


        public PopupBase()
        {
        }

        /// <summary>
        /// 根据状态开始动作
        /// </summary>
        /// <returns></returns>
        public void StartRun()
        {
            // Hooks run before the status changes, so Start still sees Pending and Resume still
            // sees Pausing; any other state calls no hook, and the status becomes Runing in every
            // case.
            if (m_status == E_STATUS.Pending)//等待时，开始
            {
                Start();
            }
            else if (m_status == E_STATUS.Pausing)//暂停
            {
                Resume();
            }
            m_status = E_STATUS.Runing;
        }
        /// <summary>
        /// 暂停动作
        /// </summary>
        public void PauseRun()
        {
            if (m_status == E_STATUS.Runing)
            {
                Pause();
            }
            m_status = E_STATUS.Pausing;
        }
        /// <summary>
        /// 结束动作
        /// </summary>
        public void StopRun()
        {
            // A paused popup is first resumed through StartRun so the Runing branch below calls
            // Stop; a Pending popup reaches Finish with no hook called.
            if (this.m_status == E_STATUS.Pausing)
            {
                StartRun();
            }
            if (this.m_status == E_STATUS.Runing)
            {
                this.Stop();
            }
            this.m_status = E_STATUS.Finish;
        }
        protected virtual void Start()
        {

        }
        protected virtual void Stop()
        {
        }
        protected virtual void Resume()
        {
        }
        protected virtual void Pause()
        {
        }
        public virtual void Update()
        {
        }

        /// <summary>
        /// Priority compared by PopupManager with '&gt;': a larger value preempts a smaller one and
        /// is sorted ahead of it.
        /// </summary>
        public E_Popup m_ePopupType = E_Popup.Dialogue;

    }
}
