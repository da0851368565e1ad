/*
 * Runs one-shot callbacks at absolute server times. Timers are kept in a list sorted by end time.
 * Update walks from the front, fires each entry whose end time has passed, then removes them in
 * one range. Timers added during Update wait in a pending list and are merged after the walk, so
 * callbacks can schedule new timers without shifting the loop.
 */
namespace RENLABEX.Game
{
    using System.Collections.Generic;

    public class CLogicTimer : CLogicBase
    {
        public delegate void DelegateOnTimeCall(CTimerInfo aTimeInfo);

        public class CTimerInfo
        {
            public long nTimeEnd;
            public int nKey;
            public DelegateOnTimeCall aCallback;
        }

        private CGameMaster m_aGameMaster;
        private List<CTimerInfo> m_ltTimer = new List<CTimerInfo>();
        private List<CTimerInfo> m_ltNeedAdd = new List<CTimerInfo>();
        private List<int> m_ltNeedDel = new List<int>();

        /// <summary>
        /// Static, so keys are unique across all timer instances. Pre-increment makes the first key
        /// 1, so keys stay apart from the -1 failure result.
        /// </summary>
        private static int static_keyGen = 0;

        public CLogicTimer(CGameMaster aGameMaster)
        {
            m_aGameMaster = aGameMaster;
        }

        public override void Create()
        {
            base.Create();
        }

        public override void Release()
        {
            if (m_ltTimer != null)
            {
                m_ltTimer.Clear();
            }
            if (m_ltNeedAdd != null)
            {
                m_ltNeedAdd.Clear();
            }

            base.Release();
        }

        static int GetKey()
        {
            return ++static_keyGen;
        }

        /// <summary>
        /// nTime is an absolute end time compared with CurServerTimeMS, not a delay. Returns the
        /// new key, or -1 when the callback is null.
        /// </summary>
        public int AddTimer(long nTime, DelegateOnTimeCall aCallback)
        {
            if (aCallback == null)
            {
                return -1;
            }

            CTimerInfo aTimerInfo = new CTimerInfo();
            aTimerInfo.nTimeEnd = nTime;
            aTimerInfo.nKey = GetKey();
            aTimerInfo.aCallback = aCallback;

            if (m_bInUpdate)
            {
                m_ltNeedAdd.Add(aTimerInfo);
            }
            else
            {
                _AddTimer(aTimerInfo);
            }
            return aTimerInfo.nKey;
        }

        void _AddTimer(CTimerInfo aTimer)
        {
            for (int i = 0; i < m_ltTimer.Count; i++)
            {
                // Strict less-than puts a timer after existing ones with the same end time, so
                // equal times fire in insertion order: adding 200 to [100, 200] appends it.
                if (aTimer.nTimeEnd < m_ltTimer[i].nTimeEnd)
                {
                    m_ltTimer.Insert(i, aTimer);
                    return;
                }
            }
            m_ltTimer.Add(aTimer);
        }

        public void DelTimer(int nKey)
        {
            for (int i = 0; i < m_ltNeedAdd.Count; i++)
            {
                if (m_ltNeedAdd[i].nKey == nKey)
                {
                    m_ltNeedAdd.RemoveAt(i);
                    return;
                }
            }

            for (int i = 0; i < m_ltTimer.Count; i++)
            {
                if (m_ltTimer[i].nKey == nKey)
                {
                    // The callback is nulled rather than removed, so indices stay stable if this
                    // runs from a callback mid-Update. The entry is dropped once its time passes.
                    m_ltTimer[i].aCallback = null;
                    return;
                }
            }
        }

        bool m_bInUpdate = false;
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            m_bInUpdate = true;
            int nPopNum = 0;
            for (int i = 0; i < m_ltTimer.Count; i++)
            {
                // The list is sorted, so the first future entry ends the walk.
                if (m_ltTimer[i].nTimeEnd > m_aGameMaster.CurServerTimeMS)
                {
                    break;
                }

                if (m_ltTimer[i].aCallback != null)
                {
                    m_ltTimer[i].aCallback(m_ltTimer[i]);
                }

                nPopNum++;
            }
            m_bInUpdate = false;
            if (nPopNum > 0)
            {
                m_ltTimer.RemoveRange(0, nPopNum);
            }
            for (int i = 0; i < m_ltNeedAdd.Count; i++)
            {
                _AddTimer(m_ltNeedAdd[i]);
            }
            m_ltNeedAdd.Clear();
        }
    }
}
