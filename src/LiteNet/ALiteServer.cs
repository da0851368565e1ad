/*
 * An abstract server base that holds six events with protected raise helpers, plus a Tick that
 * prunes dropped clients from Connections. Subclasses supply the socket work. LiteServer's accept
 * and receive callbacks fill Connections and call OnAccept, OnReceive and OnClose. Starting,
 * ending and sending are left abstract here.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace LiteNet
{
    public abstract class ALiteServer : ILiteServer
    {
        /// <summary>
        /// Removes at most one dropped connection per call. The break is required because changing
        /// the dictionary during foreach would make the next iteration throw.
        /// </summary>
        public void Tick()
        {
            // In LiteServer, Connections returns the same dictionary that its accept, receive and
            // send paths lock. So Tick cannot enumerate while those callbacks add or remove
            // entries.
            lock (Connections)
            foreach (Connection connection in Connections.Values)
            {
                if (!connection.socket.Connected)
                {
                    Connections.Remove(connection.client_id);
                    // OnClose runs while the lock is still held, so event handlers execute under
                    // it.
                    OnClose(connection);
                    break;

                }

            }
        }

        #region 订阅事件

        public event LiteServerEvent.OnStart EvtOnStart;
        public event LiteServerEvent.OnEnd EvtOnEnd;
        public event LiteServerEvent.OnAccept EvtOnAccept;
        public event LiteServerEvent.OnClose EvtOnClose;
        public event LiteServerEvent.OnSend EvtOnSend;
        public event LiteServerEvent.OnReceive EvtOnReceive;

        #endregion

        #region 发送事件

        protected void OnStart()
        {
            // With no subscriber the raise is skipped, since invoking a null delegate would throw.
            if (EvtOnStart == null)
            {
                return;
            }
            EvtOnStart(this, EventArgs.Empty);
        }

        protected void OnEnd()
        {
            if (EvtOnEnd == null)
            {
                return;
            }
            EvtOnEnd(this, EventArgs.Empty);
        }

        protected void OnAccept(Connection _Connection)
        {
            if (EvtOnAccept == null)
            {
                return;
            }
            EvtOnAccept(this,
                new LiteServerEvent.EventArgsConnection(_Connection));
        }

        protected void OnClose(Connection _Connection)
        {
            if (EvtOnClose == null)
            {
                return;
            }
            EvtOnClose(this,
                new LiteServerEvent.EventArgsConnection(_Connection));
        }

        /// <summary>
        /// Both id lists are passed through as given, so handlers may see null for either one.
        /// </summary>
        protected void OnSend(LiteData _Package, uint[] _ClientIds, uint[] _ExcludeIds)
        {
            if (EvtOnSend == null)
            {
                return;
            }
            EvtOnSend(this,
                new LiteServerEvent.EventArgsOnSend(_Package, _ClientIds, _ExcludeIds));
        }

        protected void OnReceive(LiteData _Package, uint _ClientId)
        {
            if (EvtOnReceive == null)
            {
                return;
            }
            EvtOnReceive(this,
                new LiteServerEvent.EventArgsOnReceive(_Package, _ClientId));
        }

        #endregion

        /// <summary>
        /// _Count is the backlog passed to Listen.
        /// </summary>
        public abstract void ToStart(int _Port, int _Count, LiteServerEvent.OnStart _Callback = null);
        public abstract void ToEnd(LiteServerEvent.OnEnd _Callback = null);
        public abstract void ToSend(LiteData _Package,
            LiteServerEvent.OnSend _Callback = null,
            uint[] _ClientIds = null,
            uint[] _ExcludeIds = null);

        public abstract bool DidStarted { get; }
        public abstract int ReceiveBufferSize { get; }
        public abstract int SendBufferSize { get; }
        public abstract string Information { get; }
        /// <summary>
        /// Each key is the connection's client_id, which lets Tick remove an entry it found while
        /// enumerating the values.
        /// </summary>
        public abstract Dictionary<uint, Connection> Connections { get; }
    }
}
