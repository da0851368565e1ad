/*
 * Schedules countdown reminders and an end-of-timer message through TimeCallBack. SetupNotice
 * takes a total time and schedules one reminder for each notice point below the total, firing when
 * that much time is left. It then schedules the end callback at the total. Every timer is
 * registered under one private owner object, so ClearNotice cancels them together. SetupNotice
 * calls ClearNotice first, and the finalizer calls it too. Text goes out through the module's
 * ShowNotice, and EventTimingEnd is raised when the timing ends.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 剩余时间提示处理
    /// </summary>
    public class TimeLeftNoticeHelper
    {
        public delegate void DelegateTimingEnd();

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Default notice points, used when the constructor gets no array; they must be ascending
        /// for the scheduling loop in SetupNotice.
        /// </summary>
        private int[] AryNoticeTime = new int[] { 10, 20, 30 };//时间提示节点
        string m_strNotice = "";//提示内容
        private string m_strEndNotice = "";//结束时的提示内容

        /// <summary>
        /// Owner key for every timer this helper registers; StopAllSelf cancels by this key.
        /// </summary>
        private object m_objInstanceCloseNotice = new object();
        public DelegateTimingEnd EventTimingEnd;

        /// <summary>
        /// 设置计时结束提示内容
        /// </summary>
        public string EndNoticeStr
        {
            set { m_strEndNotice = value; }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="strNotice">提示时用的内容，包含一个{0}占位符</param>
        /// <param name="aryNoticeTime">提示时的节点集合，需要从小到大排序，最小值需>0</param>
        public TimeLeftNoticeHelper(RENLABEX.Game.CMoudlePlay moudlePlay, string strNotice, string strEndNotice = "", int[] aryNoticeTime = null)
        {
            m_iMoudlePlay = moudlePlay;
            if (aryNoticeTime != null)
            {
                AryNoticeTime = aryNoticeTime;
            }
            this.m_strNotice = strNotice;
            this.m_strEndNotice = strEndNotice;
        }
        ~TimeLeftNoticeHelper()
        {
            ClearNotice();
        }

        /// <summary>
        /// para carries the notice point as a boxed int, which is unboxed and put into the {0}
        /// placeholder; with point 10 a text of "Left {0}" shows "Left 10".
        /// </summary>
        private void StageNoticeCallback(object aSender, object para)
        {
            if (this.m_iMoudlePlay != null && para != null)
            {
                int nLast = (int)para;
                this.m_iMoudlePlay.ShowNotice(string.Format(this.m_strNotice, nLast));
            }
        }

        /// <summary>
        /// Runs once at the total time; the end text is optional, and EventTimingEnd is raised
        /// whether or not it was shown.
        /// </summary>
        private void EndNoticeCallback(object aSender)
        {
            if (!string.IsNullOrEmpty(m_strEndNotice))
            {
                this.m_iMoudlePlay.ShowNotice(m_strEndNotice);
            }

            if (this.EventTimingEnd != null)
            {
                this.EventTimingEnd();
            }
        }
        /// <summary>
        /// 开始提示
        /// </summary>
        /// <param name="nLastTime">时间提示序列的最大值</param>
        public void SetupNotice(int nLastTime)
        {
            if (this.m_objInstanceCloseNotice != null)
            {
                // Cancelling first makes a repeated SetupNotice restart the countdown instead of
                // adding a second set of timers.
                ClearNotice();
                if (nLastTime > 0)
                {
                    // The loop stops at the first point that reaches the total, so with unsorted
                    // points such as {30, 10} and a total of 25 the 10 reminder is never
                    // scheduled.
                    for (int i = 0; i < AryNoticeTime.Length; ++i)
                    {
                        // A notice point at or beyond the total shows one reminder right away
                        // with the full total, then stops scheduling further points.
                        // With points {10,20,30} and a total of 25, reminders fire at 15s ("10")
                        // and 5s ("20"). The 30 entry shows "25" at once, and
                        // EventTimingEnd runs at 25s.
                        if (AryNoticeTime[i] >= nLastTime)
                        {
                            this.StageNoticeCallback(this, nLastTime);
                            break;
                        }
                        else
                        {
                            // The delay is the total minus the point, so the reminder appears when
                            // exactly that point is left; the point itself is the callback
                            // parameter.
                            TimeCallBack.BeginForParamCallBack(this.m_objInstanceCloseNotice, nLastTime - AryNoticeTime[i], AryNoticeTime[i]
                                , new TimeCallBack.DelegateParamCallBack(this.StageNoticeCallback), TimeCallBack.E_Style.E_Style_Once);
                        }
                    }

                    TimeCallBack.BeginForNormalCallBack(this.m_objInstanceCloseNotice, nLastTime
                        , new TimeCallBack.DelegateNormalCallBack(this.EndNoticeCallback), TimeCallBack.E_Style.E_Style_Once);
                }
                else if (this.EventTimingEnd != null)
                {
                    // A total of zero or less schedules nothing and ends the timing at once,
                    // without the end text.
                    this.EventTimingEnd();
                }
            }
        }
        /// <summary>
        /// 结束提示
        /// </summary>
        public void ClearNotice()
        {
            if (m_objInstanceCloseNotice != null)
            {
                TimeCallBack.StopAllSelf(this.m_objInstanceCloseNotice);
            }
        }
    }
}
