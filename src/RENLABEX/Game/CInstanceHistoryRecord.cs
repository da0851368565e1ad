/*
 * Keeps one instance's id and its best pass time, where -1 means no time recorded yet.
 */
using message;

namespace RENLABEX.Game
{
    public class CInstanceHistoryRecord
    {
        private int nID;
        public int ID { get { return nID; } }
        private int nBestPassTime = -1;
        public int BestPassTime { get { return nBestPassTime; } }

        public CInstanceHistoryRecord(int id)
        {
            nID = id;
        }

        public CInstanceHistoryRecord(HeadRankEntryInfo info)
        {
            UpdateParam(info);
        }

        /// <summary>
        /// true = 刷新最佳时间
        /// </summary>
        public bool UpdateBestPassTime(int nTime)
        {
            // Lower is better: with best 90, a time of 75 is stored and returns true, while 100
            // returns false.
            if (nBestPassTime == -1 || nTime < nBestPassTime)
            {
                nBestPassTime = nTime;
                return true;
            }

            return false;
        }

        public void UpdateParam(HeadRankEntryInfo info)
        {
            nID = info.id;
            // Unlike UpdateBestPassTime, this overwrites even with a slower time.
            nBestPassTime = info.time;
        }
    }
}
