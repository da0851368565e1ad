/*
 * Pairs a task id with a run flag; both are set by the constructor and stay publicly writable.
 */
using RENLABEX.Data;

namespace RENLABEX.Data
{
    public class TaskGodId
    {
        public int m_nTaskId;

        public bool m_bIsRun;

        public TaskGodId(int TaskId, bool IsRun)
        {
            this.m_nTaskId = TaskId;
            this.m_bIsRun = IsRun;
        }

    }

}
