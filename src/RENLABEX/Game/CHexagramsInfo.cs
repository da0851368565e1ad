/*
 * Holds one hexagram's client state for a skill. The constructor records its id, and DatHexagrams
 * looks up and caches the matching HexagramsData on first read. The Open, Level and Active setters
 * store the new value and then invoke EventInfoUpdate with this instance, whether or not the value
 * changed.
 */
using RENLABEX.Data;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 卦象信息，放到技能里面的。
    /// </summary>
    public class CHexagramsInfo
    {
        private HexagramsData m_datHexagrams;
        public HexagramsData DatHexagrams
        {
            get
            {
                // Retries the lookup on each read while nothing has been found for m_nID, so an id
                // with no row costs a dictionary probe every time.
                if (m_datHexagrams == null)
                {
                    AData<HexagramsData>.Dict.TryGetValue(this.m_nID, out m_datHexagrams);
                }
                return m_datHexagrams;
            }
        }

        //是否可用
        private bool m_bOpen;
        public bool Open
        {
            get { return m_bOpen; }
            set
            {
                m_bOpen = value;
                // The null check lets the setter run with no listeners attached; Level and Active
                // follow the same pattern.
                if (EventInfoUpdate != null)
                {
                    EventInfoUpdate(this);
                }
            }
        }

        //等级
        private int m_nLevel;
        public int Level
        {
            get { return m_nLevel; }
            set
            {
                m_nLevel = value;

                if (EventInfoUpdate != null)
                {
                    EventInfoUpdate(this);
                }
            }
        }

        //是否已装备
        private bool m_bActive;
        
        //是否已装备
        public bool Active
        {
            get { return m_bActive; }
            set
            {
                m_bActive = value;

                if (EventInfoUpdate != null)
                {
                    EventInfoUpdate(this);
                }
            }
        }

        public int m_nID;
        public CHexagramsInfo(int nHexagramsId)
        {
                m_nID = nHexagramsId;
        }

        /// <summary>
        /// 事件，属性变化通知
        /// </summary>
        /// <param name="aHexaInfo"></param>
        public delegate void DelegateInfoUpdate(CHexagramsInfo aHexaInfo);
        public DelegateInfoUpdate EventInfoUpdate;
    }
}
