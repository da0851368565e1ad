/*
 * Holds one server name with three queue counters. The constructor and UpdateLoginQueueInfo assign
 * the same four fields, so a single instance can be kept and refreshed as new queue figures
 * arrive.
 */
namespace RENLABEX.Ui
{
    public class CLoginQueueInfo
    {
        public string strServerName;
        public int nCurNun;
        public int nQueueNum;
        public int nLeftTime;

        public CLoginQueueInfo(
            string serverName,
            int curNum,
            int queueNum,
            int leftTime
            )
        {
            strServerName = serverName;
            nCurNun = curNum;
            nQueueNum = queueNum;
            nLeftTime = leftTime;
        }

        /// <summary>
        /// Overwrites all four fields in place, so any code holding this object sees the new values
        /// without getting a new object.
        /// </summary>
        public void UpdateLoginQueueInfo(
            string serverName,
            int curNum,
            int queueNum,
            int leftTime
            )
        {
            strServerName = serverName;
            nCurNun = curNum;
            nQueueNum = queueNum;
            nLeftTime = leftTime;
        }
    }
}
