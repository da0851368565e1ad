/*
 * Routes in-process messages by integer code. RegisterMsgCallback stores callbacks per code in
 * m_dicReceiver, and DispatchMessage wraps the payload in a Delegram that is either delivered at
 * once through Deliver or parked in m_ltDelayMsg until DispatchDelayMessage finds it due. The enum
 * overloads cast to int and share the same tables. Registering and unregistering both match on the
 * pair of context id and delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Engine
{
    /// <summary>
    /// Messages inside the client: a handler registers for a code (and a context id, 0 = any), and a
    /// message is handed to the handlers of its code now or, with a delay, on the first
    /// DispatchDelayMessage after its time (CGameMaster.Update calls it every frame).
    /// </summary>
    public class MessageDispatcher : Singleton<MessageDispatcher>
    {
        /// <summary>
        /// The handler receives the whole Delegram, so it can read the code, the context id and the
        /// payload.
        /// </summary>
        public delegate void DelegateRecevieMsg(Delegram aDelegram);

        /// <summary>
        /// Union party service events, on the codes the party logic dispatches them with.
        /// </summary>
        public enum EService
        {
            /// <summary>
            /// These values reuse E_DISPATCHMSG numbers, so a handler registered through either
            /// enum receives messages sent through the other.
            /// </summary>
            SGGUILD_ACTIVE_START_QUESTION = E_DISPATCHMSG.Function_Union_Party_QuesetionStart,
            SGGUILD_ACTIVE_LAST_CONTRUTION_RANK = E_DISPATCHMSG.Function_Union_Party_LastVitalityInfoUpdate,
            SGGUILD_ACTIVE_CONTRIBUTION_UPDATE = E_DISPATCHMSG.Function_Union_Party_BonfireCDUpdate,
            SGGUILD_ACTIVE_ACTIVITY_UPDATE = E_DISPATCHMSG.Function_Union_Party_ActivityStateChange,
        }

        class CReceiver
        {
            public int m_nContexId;
            public DelegateRecevieMsg m_aCallBack;
        }

        /// <summary>
        /// A code's list is created on first registration and is kept even after every handler
        /// unregisters, which is why Deliver also checks for an empty list.
        /// </summary>
        Dictionary<int, List<CReceiver>> m_dicReceiver = new Dictionary<int, List<CReceiver>>();
        /// <summary>
        /// Delayed messages in the order they were sent; DispatchDelayMessage scans it in that
        /// order.
        /// </summary>
        List<Delegram> m_ltDelayMsg = new List<Delegram>();

        public MessageDispatcher()
        {
        }

        public void RegisterMsgCallback(int nCode, DelegateRecevieMsg aCallBack, int nContexId = 0)
        {
            if (aCallBack == null)
            {
                return;
            }
            List<CReceiver> ltReceiver;
            if (!m_dicReceiver.TryGetValue(nCode, out ltReceiver))
            {
                ltReceiver = new List<CReceiver>();
                m_dicReceiver.Add(nCode, ltReceiver);
            }
            // Registering the same delegate with the same context twice is ignored, so a handler
            // runs once per message. Delegate equality compares target and method, so the same
            // method on two different objects registers twice.
            for (int i = 0; i < ltReceiver.Count; i++)
            {
                if (ltReceiver[i].m_nContexId == nContexId && ltReceiver[i].m_aCallBack == aCallBack)
                {
                    return;
                }
            }
            CReceiver aReceiver = new CReceiver();
            aReceiver.m_nContexId = nContexId;
            aReceiver.m_aCallBack = aCallBack;
            ltReceiver.Add(aReceiver);
        }

        public void RegisterMsgCallback(E_DISPATCHMSG eCode, DelegateRecevieMsg aCallBack, int nContexId = 0)
        {
            RegisterMsgCallback((int)eCode, aCallBack, nContexId);
        }

        public void RegisterMsgCallback(EService eCode, DelegateRecevieMsg aCallBack, int nContexId = 0)
        {
            RegisterMsgCallback((int)eCode, aCallBack, nContexId);
        }

        public void UnRegisterMsgCallback(int nCode, DelegateRecevieMsg aCallBack, int nContexId = 0)
        {
            List<CReceiver> ltReceiver;
            if (!m_dicReceiver.TryGetValue(nCode, out ltReceiver))
            {
                return;
            }
            // Walking backwards keeps RemoveAt from skipping entries. Every match is removed, and
            // an unknown code or handler does nothing.
            for (int i = ltReceiver.Count - 1; i >= 0; i--)
            {
                if (ltReceiver[i].m_nContexId == nContexId && ltReceiver[i].m_aCallBack == aCallBack)
                {
                    ltReceiver.RemoveAt(i);
                }
            }
        }

        public void UnRegisterMsgCallback(E_DISPATCHMSG eCode, DelegateRecevieMsg aCallBack, int nContexId = 0)
        {
            UnRegisterMsgCallback((int)eCode, aCallBack, nContexId);
        }

        public void UnRegisterMsgCallback(EService eCode, DelegateRecevieMsg aCallBack, int nContexId = 0)
        {
            UnRegisterMsgCallback((int)eCode, aCallBack, nContexId);
        }

        public void DispatchMessage(int nCode, object aObjPara, float fDelayTime = 0f, int nContexId = 0)
        {
            Dispatch(new Delegram(nContexId, nCode, aObjPara, fDelayTime));
        }

        /// <summary>
        /// A struct argument binds to this overload rather than the object one, because ValueType
        /// is the more specific parameter type.
        /// </summary>
        public void DispatchMessage(int nCode, ValueType aValuePara, float fDelayTime = 0f, int nContexId = 0)
        {
            Dispatch(new Delegram(nContexId, nCode, aValuePara, fDelayTime));
        }

        public void DispatchMessage(E_DISPATCHMSG eCode, object aObjPara = null, float fDelayTime = 0f, int nContexId = 0)
        {
            DispatchMessage((int)eCode, aObjPara, fDelayTime, nContexId);
        }

        public void DispatchMessage(E_DISPATCHMSG eCode, ValueType aValuePara, float fDelayTime = 0f, int nContexId = 0)
        {
            DispatchMessage((int)eCode, aValuePara, fDelayTime, nContexId);
        }

        /// <summary>
        /// Hands over the delayed messages whose time has come, in the order they were sent.
        /// </summary>
        public void DispatchDelayMessage()
        {
            if (m_ltDelayMsg.Count == 0)
            {
                return;
            }
            // realtimeSinceStartup keeps running while Time.timeScale is 0, so delayed messages
            // still come due during a pause.
            float fNow = Time.realtimeSinceStartup;
            List<Delegram> ltDue = null;
            for (int i = 0; i < m_ltDelayMsg.Count; i++)
            {
                if (m_ltDelayMsg[i].DelayTime <= fNow)
                {
                    if (ltDue == null)
                    {
                        ltDue = new List<Delegram>();
                    }
                    ltDue.Add(m_ltDelayMsg[i]);
                }
            }
            if (ltDue == null)
            {
                return;
            }
            // Every due message leaves the list before any is delivered, so a handler that sends
            // another delayed message only appends to m_ltDelayMsg, and that new message is not
            // handed over in this pass.
            for (int i = 0; i < ltDue.Count; i++)
            {
                m_ltDelayMsg.Remove(ltDue[i]);
            }
            for (int i = 0; i < ltDue.Count; i++)
            {
                Deliver(ltDue[i]);
            }
        }

        void Dispatch(Delegram aDelegram)
        {
            // A delay of zero or less delivers synchronously, so the handlers run before
            // DispatchMessage returns.
            if (aDelegram.DelayTime > 0f)
            {
                m_ltDelayMsg.Add(aDelegram);
                return;
            }
            Deliver(aDelegram);
        }

        /// <summary>
        /// A handler registered with context 0 gets every message of its code; one registered with
        /// a context gets only the messages sent with it.
        /// </summary>
        void Deliver(Delegram aDelegram)
        {
            List<CReceiver> ltReceiver;
            if (!m_dicReceiver.TryGetValue(aDelegram.MsgNo, out ltReceiver) || ltReceiver.Count == 0)
            {
                return;
            }
            // Iterating a copy lets handlers register or unregister during delivery. A handler
            // removed by an earlier handler in the same pass still gets this message.
            CReceiver[] arrReceiver = ltReceiver.ToArray();
            for (int i = 0; i < arrReceiver.Length; i++)
            {
                // Example: with handlers on context 0 and 7, a message with context 7 reaches
                // both, and one with context 3 reaches only the first.
                if (arrReceiver[i].m_nContexId != 0 && arrReceiver[i].m_nContexId != aDelegram.ContexId)
                {
                    continue;
                }
                // A throwing handler is logged and the remaining handlers still run.
                try
                {
                    arrReceiver[i].m_aCallBack(aDelegram);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
