/*
 * Wraps a LiteNet.LiteClient and tracks whether it is connected. TurnOn, called by the
 * constructor, subscribes connect and disconnect handlers and forwards the receive and
 * message-analysis events to ATPackage.Instance, and TurnOff removes the same set. ToConnect
 * stores the address and a one-shot result callback, and ReConnect later reuses that address. Tick
 * must be called regularly, because it applies disconnects flagged by the event handler and also
 * drives the client's own Tick.
 */
using System;

namespace RENLABEX.Net
{
    public class Client
    {
        private LiteNet.LiteClient m_iLiteNet;
        private bool m_Connected;
        private uint m_Id;

        private string m_ip;
        private int m_port;
        /// <summary>
        /// Guards TurnOn and TurnOff so the handlers are never subscribed twice or removed when not
        /// subscribed.
        /// </summary>
        private bool m_IsOn;

        public bool Connected { get { return this.m_Connected; } }

        public uint Id { get { return this.m_Id; } }

        private string m_NickName = "";
        public string NickName { get { return this.m_NickName; } }

        public Client()
        {
            this.m_iLiteNet = new LiteNet.LiteClient();
            this.TurnOn();
        }

        public LiteNet.LiteClient GetLiteNet()
        {
            return this.m_iLiteNet;
        }

        public void TurnOn()
        {
            if (this.m_IsOn == true)
                return;
            this.m_IsOn = true;
            this.m_iLiteNet.EvtOnConnect += OnConnect;
            this.m_iLiteNet.EvtOnDisconnect += OnDisconnect;
            this.m_iLiteNet.EvtOnReceive += ATPackage.Instance.ClientOnReceive;
            this.m_iLiteNet.EvtAsyncAnalysisMessage += ATPackage.Instance.AsyncAnalysisMessage;
        }

        public void TurnOff()
        {
            if (this.m_IsOn == false)
                return;
            this.m_IsOn = false;
            this.m_iLiteNet.EvtOnConnect -= OnConnect;
            this.m_iLiteNet.EvtOnDisconnect -= OnDisconnect;
            this.m_iLiteNet.EvtOnReceive -= ATPackage.Instance.ClientOnReceive;
            this.m_iLiteNet.EvtAsyncAnalysisMessage -= ATPackage.Instance.AsyncAnalysisMessage;
        }

        /// <summary>
        /// Set by OnDisconnect and consumed by Tick, so the state reset and EventOnDisconnect run
        /// inside Tick rather than inside the LiteClient event.
        /// </summary>
        private bool _pendDisconnect = false;
        public void Tick(float _DeltaTime)
        {
            if (this._pendDisconnect == true)
            {
                this.m_Id = 0;
                this.m_NickName = "";
                // Id and nickname are cleared on every pending disconnect, but EventOnDisconnect
                // fires only when a connection was recorded, so a disconnect after a failed
                // attempt does not notify subscribers.
                if (this.m_Connected == true)
                {
                    this.m_Connected = false;
                    LiteCommon.BLog.E(this, "网络连接断开!");
                    if (this.EventOnDisconnect != null)
                        this.EventOnDisconnect();
                }
                this._pendDisconnect = false;
            }

            // Runs after the pending check, so a disconnect flagged during this call is handled on
            // the next Tick.
            this.m_iLiteNet.Tick();
        }

        public delegate void OnConnectDelegate(bool _Result);
        public delegate void OnDisconnectDelegate();
        public event OnDisconnectDelegate EventOnDisconnect;

        private OnConnectDelegate m_OnConnect = null;

        public void ToConnect(string _Ip, int _Port, OnConnectDelegate _OnConnect = null)
        {
            this.m_ip = _Ip;
            this.m_port = _Port;
            this.m_OnConnect = _OnConnect;
            this.m_iLiteNet.ToConnect(this.m_ip, _Port);
        }

        private void OnConnect(object sender, EventArgs e)
        {
            this._pendDisconnect = false;
            // The result comes from the sender's DidConnected, so this handler also reports a
            // failed attempt by passing false to the callback.
            this.m_Connected = ((LiteNet.ALiteClient)sender).DidConnected;
            if (this.m_OnConnect != null)
            {
                // The callback is cleared before it is invoked, so it fires once, and a callback
                // that itself calls ToConnect or ReConnect keeps the new callback it installs.
                OnConnectDelegate onConnect = this.m_OnConnect;
                this.m_OnConnect = null;
                onConnect(this.m_Connected);
            }
        }

        private void OnDisconnect(object sender, EventArgs e)
        {
            this._pendDisconnect = true;
        }

        public void ReConnect(OnConnectDelegate _OnConnect = null)
        {
            // Does nothing while already connected. Otherwise it resubscribes the handlers through
            // TurnOff and TurnOn and reconnects to the address from the last ToConnect, which must
            // have been called first.
            if (this.m_iLiteNet.DidConnected)
                return;
            this.TurnOff();
            this.TurnOn();
            this.m_OnConnect = _OnConnect;
            this.m_iLiteNet.ToConnect(this.m_ip, this.m_port);
        }
    }
}
