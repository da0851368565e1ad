/*
 * An enumerator a coroutine can yield on until a message of the given number arrives and passes
 * the optional check, or until the optional timeout elapses. It registers with MessageDispatcher
 * when built and unregisters when done.
 */
using System.Collections;
using System.Collections.Generic;
using LiteCommon;

namespace RENLABEX.Engine
{
	public class WaitForEvent : IEnumerator
	{
        private int m_nMsgNo;
        public delegate bool DelegateCheckMsg(ref Delegram delegram);
        public delegate void DelegateRun();
        private DelegateCheckMsg m_dl;

        bool m_bTimeout = false;
        public bool Timeout
        {
            get{return m_bTimeout;}
        }

        public WaitForEvent(int nMsgNo, DelegateCheckMsg dl, bool bTimeOutTiming,DelegateRun dlRun = null)
        {
            m_nMsgNo = nMsgNo;
            m_dl = dl;
            _bTimeOutTiming = bTimeOutTiming;
            // Registration comes before dlRun, so a message that dlRun triggers can still be
            // caught.
            MessageDispatcher.Instance.RegisterMsgCallback(nMsgNo, new MessageDispatcher.DelegateRecevieMsg(OnMsgRecv));
            nTimeStart = CTools.TickCount();
            if (dlRun != null)
                dlRun();
        }

        private void OnMsgRecv(Delegram delegram)
        {
            if (m_dl != null)
            {
                // True ends the wait, and false keeps MoveNext returning true. With no check
                // delegate, any message of this number ends the wait.
                if (m_dl(ref delegram))
                {
                    m_bHaveNext = false;
                    Reset();
                }
                else
                {
                    m_bHaveNext = true;
                }
            }
            else
            {
                m_bHaveNext = false;
                Reset();
            }
        }

        int nTimeStart;
        bool m_bHaveNext = true;
        bool _bTimeOutTiming = true;
        public object Current{get{return null;}}
        public bool MoveNext() 
        {
            if (_bTimeOutTiming)
            {
                // Times out once CTools.TickCount has advanced by 5000 since construction. Timeout
                // is set only when timing is enabled.
                if (CTools.TickCount() - nTimeStart >= 5 * 1000)
                {
                    m_bHaveNext = false;
                    Reset();
                    m_bTimeout = true;
                }
            }
            return m_bHaveNext;
        } 
        public void Reset() 
        {
            m_dl = null;
            // A new delegate for the same method and instance compares equal, so this removes the
            // registered callback.
            MessageDispatcher.Instance.UnRegisterMsgCallback(m_nMsgNo, new MessageDispatcher.DelegateRecevieMsg(OnMsgRecv));
        } 
    }
}
