/*
 * Defines the stamp set and stamp objects used by CLogicStamp. A StampCover looks up its
 * StampCoverData template when built. On the first read of StampAtlas, it turns the template's
 * stamp ids into Stamp objects through the CLogicStamp indexer. A Stamp wraps its StampData
 * template, an ownership flag that starts false and is set through UpdateParam, and a lazily read
 * acquire text.
 */
using System.Collections.Generic;

namespace RENLABEX.Game
{
    //点亮态 势
    //活动任务 显示 点亮
    public class StampCover
    {
        /// <summary>
        /// Stamp cover types as StampCoverData.nType holds them; each picks its own stamp prefab.
        /// </summary>
        public enum E_StampCoverType
        {
            IS_1 = 1,
            IS_2 = 2,
        }
        public  RENLABEX.Data.StampCoverData TemplateData { get { return m_data; } }
        private Data.StampCoverData m_data;
        private int m_stampCoverId;
        private CLogicStamp m_logic;
        /// <summary>
        /// 印章组
        /// </summary>
        /// <param name="id"></param>
        /// <param name="logic"></param>
        public StampCover(int id, CLogicStamp logic)
        {

            m_stampCoverId = id;
            m_logic = logic;

            // StampAtlas relies on this template being found, since GetStampAtlas reads its stamp
            // id list.
            LiteExtra.AData<RENLABEX.Data.StampCoverData>.Dict.TryGetValue(m_stampCoverId, out m_data);
        }

        private List<Stamp> m_ltStampAtlas;

        public List<Stamp> StampAtlas
        {
            get {
                if (m_ltStampAtlas == null)
                {
                    m_ltStampAtlas = GetStampAtlas();
                }
                return m_ltStampAtlas;
            }
        }

        private List<Stamp> GetStampAtlas()
        {
            List<Stamp> ltStamp = new List<Stamp>();
            // Keeps the template's order and skips ids with no StampData; the second indexer call
            // hits the cache filled by the first.
            for (int i = 0; i < TemplateData.ltStamps.Length; i++)
            {
                if (m_logic[TemplateData.ltStamps[i]] != null)
                {
                    ltStamp.Add(m_logic[TemplateData.ltStamps[i]]);
                }
            }
            return ltStamp;
        }
    }

    /// <summary>
    /// 印章
    /// </summary>
    public class Stamp
    {
        public bool bHaveStamp
        {
            get;
            private set;
        }

        private Data.StampData m_data;
        private int m_stampId;

        public  RENLABEX.Data.StampData TemplateData { get { return m_data; } }

        public Stamp(RENLABEX.Data.StampData data)
        {
            this.m_stampId = data.iId;
            this.m_data = data;
            bHaveStamp = false;
        }

        private string m_AcquireWaytext;

        public string GetAcquireWayTxt()
        {
            // The achievement name is cached once found. If the acquire id has no achievement,
            // null is returned and the lookup is tried again on the next call.
            if (m_AcquireWaytext == null)
            {
                Data.AchievementData aAchievementData = null;
                if (LiteExtra.AData<RENLABEX.Data.AchievementData>.Dict.TryGetValue(m_data.acquire, out aAchievementData))
                {
                    m_AcquireWaytext = aAchievementData.name;
                }
            }
            return m_AcquireWaytext;
        }

        public void UpdateParam(bool haveStamp)
        {
            this.bHaveStamp = haveStamp;
        }
    }
}
