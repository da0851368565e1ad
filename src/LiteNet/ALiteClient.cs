/*
 * Base for network clients whose subclasses supply connecting, sending and buffer settings. Each
 * received package is passed to the EvtAsyncAnalysisMessage handler, and any non-null result is
 * queued under a lock. Tick, which must be called every frame, dispatches queued messages on the
 * caller's thread within a time budget and then raises disconnect if the client is not connected.
 * Two lists are swapped so new messages keep arriving in one while the other is drained without
 * holding the lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LiteNet
{
    public abstract class ALiteClient : ILiteClient
    {
        #region Event
        public event LiteClientEvent.OnConnect EvtOnConnect;
        public event LiteClientEvent.OnDisconnect EvtOnDisconnect;
        public event LiteClientEvent.OnSend EvtOnSend;
        public event LiteClientEvent.OnReceive EvtOnReceive;
        public event LiteClientEvent.OnAsyncAnalysisMessage EvtAsyncAnalysisMessage;
        public event LiteClientEvent.OnReceiveUdp EvtOnReceiveUdp;
        #endregion
        #region OnEvent
        protected void OnConnect()
        {
            if (EvtOnConnect == null) return;
            EvtOnConnect(this, System.EventArgs.Empty);
        }
        protected void OnDisconnect()
        {
            if (EvtOnDisconnect == null) return;
            EvtOnDisconnect(this, System.EventArgs.Empty);
        }
        protected void OnSend(LiteData _Package)
        {
            if (EvtOnSend == null) return;
            EvtOnSend(this, new LiteClientEvent.EventArgsPackage(_Package));
        }
        #endregion
        /// <summary>
        /// //每帧处理消息耗时
        /// </summary>
        public static int ProcessMsgTimeByFrame = 11;
        const int const_nTimeThreshold = 300;//用内存CPU换时间
        
        //可配置属性
        public abstract bool DidConnected { get; }
        public abstract int ReceiveBufferSize { get; }
        public abstract int SendBufferSize { get; }
        public abstract string Information { get; }
        //操作
        public abstract void ToConnect(string _Ip, int _Port, LiteClientEvent.OnConnect _Callback = null);
        public abstract void ToDisconnect(LiteClientEvent.OnDisconnect _Callbakc = null);
        public abstract bool ToSend(LiteData _Package, LiteClientEvent.OnSend _Callback = null);

        /// <summary>
        /// Incoming list that OnReceive fills under the lock; ProcessPendingData swaps it with
        /// m_PendingDataProcess, which it then drains.
        /// </summary>
        private IList<MesaageData> m_PendingData = new List<MesaageData>();//待处理消息
        private IList<MesaageData> m_PendingDataProcess = new List<MesaageData>();//待处理消息
        private object pendingDataLoker = new object();

        public int PendingDataCount
        {
            get
            {
                // Counts both the incoming list and messages already swapped in but not yet
                // dispatched.
                return m_PendingData.Count + m_PendingDataProcess.Count;
            }
        }
        /// <summary>
        /// A package is dropped when no analysis handler is subscribed or the handler returns null.
        /// </summary>
        protected void OnReceive(ILiteData _Package)
        {
            if (EvtAsyncAnalysisMessage == null) return;
            var messageData = EvtAsyncAnalysisMessage(this, new LiteClientEvent.EventArgsPackage(_Package));
            if (messageData == null)
                return;
            lock (pendingDataLoker)
            {
                m_PendingData.Add(messageData);
            }
        }
        /// <summary>
        /// LitClient必须每帧调用
        /// </summary>
        public void Tick()
        {
            ProcessPendingData();
            // OnDisconnect fires on every Tick while not connected, not just once.
            if (!DidConnected)
            {
                OnDisconnect();
            }
        }
        private void ProcessPendingData()
        {
            // With no EvtOnReceive subscriber nothing is drained, so messages stay queued.
            if (EvtOnReceive == null) return;
            if (m_PendingData.Count <= 0 && m_PendingDataProcess.Count <= 0)
            {
                return;
            }
            var startTime = Environment.TickCount;
            // Swapping only when the process list is empty lets leftovers from the previous frame
            // finish first, which keeps arrival order.
            if (m_PendingDataProcess.Count <= 0)
            {
                if (m_PendingData.Count > 0)
                    lock (pendingDataLoker)
                    {
                        var tmpPendingData = m_PendingDataProcess;
                        m_PendingDataProcess = m_PendingData;
                        m_PendingData = tmpPendingData;
                    }
                else
                {
                    return;
                }
            }
            // The do-while dispatches at least one message even if the budget is spent. With
            // handlers taking 4 ms and the default 11: 4 and 8 continue, 12 stops, and the rest
            // wait for the next Tick.
            do
            {
                // UDP messages of type DATA go to EvtOnReceive. Other UDP types go to
                // EvtOnReceiveUdp, or are removed undelivered when it has no subscriber.
                if (m_PendingDataProcess[0].IsUDPLiteData)//udp事件
                {
                    if ((m_PendingDataProcess[0].m_LiteData as UDPLiteData).m_eType == EUDP_MSG_TYPE.DATA)
                    {
                        EvtOnReceive(this, m_PendingDataProcess[0]);
                    }
                    else if (EvtOnReceiveUdp != null)
                    {
                        EvtOnReceiveUdp(this, m_PendingDataProcess[0]);
                    }
                }
                else
                {
                    EvtOnReceive(this, m_PendingDataProcess[0]);
                }
                m_PendingDataProcess.RemoveAt(0);
            }
            while (Environment.TickCount - startTime < ProcessMsgTimeByFrame && m_PendingDataProcess.Count > 0);
        }
    }
}
