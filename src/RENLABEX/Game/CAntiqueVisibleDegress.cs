/*
 * Stores an antique's real and fake visibility values and its result state, copied from a server
 * message. The constructor and UpdateVisibleDegress share one copy path, so each update overwrites
 * all three fields. The state starts at -1, meaning no result, until a message sets it.
 */
using message;
using LiteCommon;

namespace RENLABEX.Game
{
    public class CAntiqueVisibleDegress
    {
        public float nRealValue
        {
            get { return m_nRealValue; }
        }

        public float nFakeValue
        {
            get { return m_nFakeValue; }
        }

        public int nComplateState
        {
            get { return m_nCompleState; }
        }

        private float m_nRealValue;

        private float m_nFakeValue;

        // 如果为-1，无结果产生
        private int m_nCompleState = -1;

        public CAntiqueVisibleDegress(AntiqueVisibleDegree aAntiqueVisibleDegress)
        {
            UpdateVisibleDegress(aAntiqueVisibleDegress);
        }

        /// <summary>
        /// The message must not be null; its result replaces the state even when it is -1.
        /// </summary>
        public void UpdateVisibleDegress(AntiqueVisibleDegree aAntiqueVisibleDegress)
        {
            m_nRealValue = aAntiqueVisibleDegress.real;
            m_nFakeValue = aAntiqueVisibleDegress.fake;
            m_nCompleState = aAntiqueVisibleDegress.result;
        }
    }
}
