/*
 * Connects one TCP client to a server and cuts the incoming byte stream into LiteData frames. It
 * also sends and receives UDPLiteData datagrams over a UdpClient that has a background receive
 * thread. ToConnect starts an asynchronous connect and a five-second timeout coroutine.
 * CbOnConnect allocates buffers through Init and starts the read loop, in which CbBeginReceive
 * appends bytes to m_ByteBuff, pops each complete frame, calls OnReceive and posts the next read.
 * m_Connector marks the current attempt: callbacks whose socket no longer matches it are dropped,
 * and DidConnected also needs m_Buffer set and no connect pending.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LiteCommon;
using LiteCommon.Coroutine;
using UnityEngine;

namespace LiteNet
{
    /// <summary>
    /// Client类,提供自动解析数据lite:header+body功能。
    /// </summary>
    public class LiteClient : ALiteClient, IDisposable
    {
        /// <summary>
        /// Handle of the running connect timeout; CbOnConnect sets it to null to tell OnTimeout
        /// that the attempt has already been handled.
        /// </summary>
        private UnityEngine.Coroutine _timeOutCoruotine; // 计时协程。
        private static LiteClient ms_Instance = null;
        /// <summary>
        /// Size of each socket read; the frame buffer is five times this, 327675 bytes.
        /// </summary>
        private static int ms_BuffSizeMax = 65535; // 接收缓存器大小。

        private byte[] m_Buff;
        private ByteBuf m_ByteBuff; // 缓存数据计算lite协议数据。
        /// <summary>
        /// Socket of the current attempt or connection; callbacks compare their async state with it
        /// and ignore sockets that were replaced or closed.
        /// </summary>
        private Socket m_Connector; // 连接器。
        /// <summary>
        /// True from BeginConnect until the connect callback or the timeout; it blocks a second
        /// ToConnect and keeps DidConnected false.
        /// </summary>
        private bool m_PendingToConnect;
        /// <summary>
        /// Sized to the socket's ReceiveBufferSize but not used for reads; it acts as a connected
        /// marker that DidConnected requires.
        /// </summary>
        private byte[] m_Buffer;

        /// <summary>
        /// Creates the shared client on first access.
        /// </summary>
        public static LiteClient Instance
        {
            get
            {
                if (ms_Instance == null)
                {
                    ms_Instance = new LiteClient();
                }
                return ms_Instance;
            }
        }

        public LiteClient()
        {

        }

        /// <summary>
        /// 连接服务器。
        /// </summary>
        /// <param name="_Ip">服务器IP地址。</param>
        /// <param name="_Port">服务器端口。</param>
        /// <param name="_Callback">连接成功回调。</param>
        public override void ToConnect(string _Ip, int _Port, LiteClientEvent.OnConnect _Callback = null)
        {
            // Ignored while an attempt is pending or a connection is up, so ToDisconnect must run
            // before connecting elsewhere.
            if (m_PendingToConnect || DidConnected)
            {
                return;
            }

            try
            {
                // Closes only a leftover socket that is no longer connected.
                _Disconnect();

                m_PendingToConnect = true;
                // IPAddress.Parse throws on a malformed address, which goes to the catch with
                // nothing started.
                var ip = IPAddress.Parse(_Ip);
                m_Connector = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                m_Buffer = new byte[m_Connector.ReceiveBufferSize];
                var ip_ep = new IPEndPoint(ip, _Port);

                // The socket is passed as state so CbOnConnect can tell whether it still belongs
                // to the current attempt.
                m_Connector.BeginConnect(ip_ep, CbOnConnect,
                    m_Connector);

                if (_timeOutCoruotine != null)
                {
                    CoroutineManager.Instance.StopCoroutine(_timeOutCoruotine);
                    _timeOutCoruotine = null;
                }
                // Any earlier timeout is stopped, so only one five-second timer watches the new
                // attempt.
                _timeOutCoruotine = CoroutineManager.Instance.StartCoroutineSingle(OnTimeout());

                // The callback runs as soon as the connect has started, before its outcome is
                // known; OnConnect is what follows the result.
                if (_Callback != null)
                {
                    _Callback(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                BLog.E(this, "[ToConnect] catch an exception:" + ex.Message + ex.StackTrace);
                m_PendingToConnect = false;
                m_Connector = null;
                m_Buffer = null;
            }
        }

        IEnumerator OnTimeout()
        {
            yield return new WaitForSeconds(5);

            // A null handle means CbOnConnect already handled the attempt. On timeout the socket
            // is detached from m_Connector before Close, so the connect callback that Close
            // triggers sees a different socket and returns at once.
            if (_timeOutCoruotine != null && !DidConnected)
            {
                BLog.E(this, "[ToConnect] time out!");
                if (m_Connector != null)
                {
                    Socket _Socket = m_Connector;
                    m_Connector = null;
                    m_Buffer = null;
                    m_PendingToConnect = false;
                    _Socket.Close();
                    // OnConnect is called after a timeout too, with DidConnected false, so
                    // handlers must check DidConnected.
                    OnConnect();
                }
            }

            _timeOutCoruotine = null;
        }

        #region 网络UDP

        UdpClient m_UdpClient;       //用来收发UDP数据
        IPEndPoint m_RemoteIpep;     //远程主机的IP和端口
        Thread m_ThrRecv;            //用来接收远程主机消息的线程


        public void CloseUdp()
        {
            if (m_ThrRecv != null)
            {
                // The receive thread blocks in Receive, so it is stopped with Abort before the
                // client is closed.
                m_ThrRecv.Abort();
                m_ThrRecv = null;
            }
            if (m_UdpClient != null)
            {
                m_UdpClient.Close();
                m_UdpClient = null;
            }
            // Resets both sequence counters, so a new UDP session numbers from zero.
            UDPLiteData.Number = 0;
            UDPLiteData.ServerNumber = 0;
        }

        public void CreateUdp(string _Ip, int _Port, UDPLiteData _Package)
        {
            CloseUdp();

            m_RemoteIpep = new IPEndPoint(IPAddress.Parse(_Ip), _Port);
            // Port 0 lets the system choose the local port.
            m_UdpClient = new UdpClient(0);

            m_ThrRecv = new Thread(ReceiveMessage);
            m_ThrRecv.Start();

            // The first package is sent only after the receive thread is running, so replies can
            // be caught.
            SendMessage(_Package);
        }

        public void SendMessage(object _Message)
        {
            // The cast throws for an object that is not a UDPLiteData; a null passes the cast and
            // nothing is sent.
            UDPLiteData _package = (UDPLiteData) _Message;


            if (_package != null)
            {
                byte[] _data = _package.Data;
                m_UdpClient.Send(_data, _data.Length, m_RemoteIpep);
            }
        }

        /// <summary>
        /// Runs on the background thread until it is aborted; each failed receive or parse is
        /// logged and the loop goes on. OnReceive is called on this thread, not on the Unity main
        /// thread.
        /// </summary>
        private void ReceiveMessage(object _Obj)
        {
            IPEndPoint _RemoteIpep = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                try
                {
                    byte[] _Data = m_UdpClient.Receive(ref _RemoteIpep);
                    UDPLiteData _Package = new UDPLiteData();
                    _Package.Data = _Data;
                    // Datagrams numbered below the highest number seen so far are dropped.
                    if (_Package.m_bTimeOut)
                    {
                        continue;
                    }

                    OnReceive(_Package);
                }
                catch (Exception ex)
                {
                    BLog.E(ex.Message);
                }
            }
        }

        #endregion

        /// <summary>
        /// 异步连接后回调,服务器应答分析。
        /// </summary>
        /// <param name="_Result">异步结果。</param>
        private void CbOnConnect(IAsyncResult _Result)
        {
            Socket _Socket = _Result.AsyncState as Socket;
            // A callback for an attempt that has already timed out or been replaced is ignored.
            if (_Socket != m_Connector)
            {
                return;
            }
            // Clearing the handle makes a pending OnTimeout take no action.
            _timeOutCoruotine = null;
            m_PendingToConnect = false;

            try
            {
                // Connected is checked before EndConnect; when it is false the socket is closed
                // and m_Connector cleared, and OnConnect in the finally reports the failure.
                if (_Socket.Connected)
                {
                    BLog.E(this, "Success to connect the server :)" + _Socket);
                    _Socket.EndConnect(_Result);
                    // Init allocates the read buffer and a new frame buffer, so nothing buffered
                    // from an earlier connection remains.
                    Init(_Socket);
                    // The first read is posted here; each CbBeginReceive posts the next one.
                    m_Connector.BeginReceive(m_Buff, 0,
                        m_Buff.Length, SocketFlags.None, CbBeginReceive, m_Connector);
                }
                else
                {
                    _Socket.Close();
                    m_Connector = null;
                    m_Buffer = null;
                    BLog.E(this, "Failed to connect the server :(" + _Socket);
                }
            }
            catch (Exception ex)
            {
                BLog.E(this, "CbOnConnect Exception: " + ex.Message);
            }
            finally
            {
                // Runs on success, failure and exception alike, so OnConnect fires once for each
                // attempt that reaches this callback.
                OnConnect();
            }
        }

        public void Init(Socket socket)
        {
            m_Buff = new byte[ms_BuffSizeMax];
            m_ByteBuff = new ByteBuf();
            m_ByteBuff.Init(ms_BuffSizeMax*5);
        }

        /// <summary>
        /// 开始异步接收数据。
        /// </summary>
        /// <param name="_Result">异步结果。</param>
        private void CbBeginReceive(IAsyncResult _Result)
        {
            // Reads from a socket that was replaced or cleared are dropped without posting another
            // read.
            var socket = _Result.AsyncState as Socket;
            if (socket != m_Connector)
            {
                return;
            }

            // Set to false only when the server closed the stream, which stops further reads.
            bool _Recon = true;
            try
            {
                if (socket == null)
                {
                    throw new Exception("socket is null!");
                }

                if (socket.Connected)
                {
                    int _len = socket.EndReceive(_Result);
                    if (_len > 0)
                    {
                        m_ByteBuff.AppendData(ref m_Buff, _len); // 拷贝到缓存区。
                        int headdatasize = 8;
                        int _LeftLength = m_ByteBuff.GetBuffValidSize();
                        // One read can hold several frames, so the loop keeps cutting frames until
                        // fewer than 8 bytes remain or a frame is incomplete. The header is read
                        // with GetData, and then the whole frame, header included, is taken with
                        // PopData.
                        while ((_LeftLength = m_ByteBuff.GetBuffValidSize()) >= headdatasize)
                        {
                            // ----------------------------- LITE START ----------------------------- 
                            // 数据通讯协议格式为:
                            // Split   (Ushort-2Bytes) 分割符。
                            // Size    (Uint-4Bytes) 大小,即 Id + 消息体。
                            // Id      (Ushort-2Bytes) 消息号。
                            // Context (nBytes) 消息体。==【大小 - Id(2)】
                            // Split(2)+Size(4)+Id(2) = 8Bytes.
                            byte[] _HeadData = new byte[headdatasize];
                            m_ByteBuff.GetData(ref _HeadData, headdatasize);
                            // Multi-byte fields arrive most significant byte first; reversing them
                            // before BitConverter gives the value on a little-endian host. A wrong
                            // marker means the stream is out of step, and the catch discards the
                            // buffer.
                            ushort _Split = BitConverter.ToUInt16(new byte[] {_HeadData[1], _HeadData[0]}, 0);
                            if (_Split != 0x7F)
                            {
                                throw new Exception("Receive message split tag error tag:" + _Split);
                                // 当前数据流数据格式有问题。
                            }

                            bool _CompleteData = false;
                            LiteData _package = new LiteData();
                            uint iLeftHeadSize = BitConverter.ToUInt32(new byte[]
                            {_HeadData[5], _HeadData[4], _HeadData[3], _HeadData[2]}, 0);
                            // Size counts the id plus the body and must be at least 2. The upper
                            // bound, 65535×5−6 = 327669, keeps a whole frame within the
                            // 327675-byte buffer.
                            if (iLeftHeadSize < 2 || iLeftHeadSize > ms_BuffSizeMax * 5 - (headdatasize - 2))
                            {
                                throw new Exception("Receive message size error size:" + iLeftHeadSize);
                                // 当前数据流数据格式有问题。
                            }
                            // Size leaves out the 6 bytes of split and size fields, so a frame
                            // with size 12 needs 18 buffered bytes; with fewer the loop waits for
                            // the next read.
                            if (_LeftLength - 2 - 4 < iLeftHeadSize)
                            {
                                break;
                            }

                            _CompleteData = true;
                            if (!_CompleteData)
                            {
                                break;
                            }

                            // The whole frame, header included, goes to LiteData, which parses the
                            // header again.
                            byte[] _Data = new byte[iLeftHeadSize + (headdatasize - 2)];
                            m_ByteBuff.PopData(ref _Data, _Data.Length);
                            _package.Data = _Data;
                            // OnReceive runs on the socket callback thread, once per frame, in
                            // arrival order.
                            OnReceive(_package);
                            // 解析完一次数据。
                            m_ByteBuff.Regroup();
                            // ------------------------------------------------------------------
                        }
                    }
                    else
                    {
                        // A zero-length read means the server closed the connection.
                        ToDisconnect();
                        _Recon = false;
                    }
                }
            }
            catch (Exception ex)
            {
                BLog.E(this, "CbBeginReceive: " + ex.Message);
                // A parse or receive error on an open connection is logged, the buffered data is
                // discarded, and receiving continues. Only when the connection is gone is the state
                // cleared and OnDisconnect raised.
                if (!DidConnected)
                {
                    m_Connector = null;
                    m_Buffer = null;
                    OnDisconnect();
                    return;
                }
                Init(socket);
            }

            // After a recoverable error the read is posted again with the reset buffers, so later
            // frames are still read.
            if (_Recon && socket.Connected)
            {
                socket.BeginReceive(m_Buff, 0, m_Buff.Length, SocketFlags.None,
                    CbBeginReceive, socket);
            }
        }

        /// <summary>
        /// 取消服务器连接。
        /// </summary>
        /// <param name="_Callbakc"></param>
        public override void ToDisconnect(LiteClientEvent.OnDisconnect _Callbakc = null)
        {
            // Closes only a working connection; a pending attempt is left to CbOnConnect or the
            // timeout.
            if (!DidConnected)
            {
                return;
            }

            try
            {
                try
                {
                    // Shutdown can throw on a half-broken socket; that is logged, and Close still
                    // runs.
                    m_Connector.Shutdown(SocketShutdown.Both);
                }
                catch (Exception ex)
                {
                    BLog.E(this, "ToDisconnect Shutdown: " + ex.Message);
                }
                m_Connector.Close();
                // Clearing m_Connector makes the receive callback that Close triggers return
                // without work.
                m_Connector = null;
                m_Buffer = null;

                if (_Callbakc != null)
                {
                    _Callbakc(this, EventArgs.Empty);
                }

                OnDisconnect();
            }
            catch (Exception ex)
            {
                BLog.E(this, "ToDisconnect: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends over the UDP channel, which needs CreateUdp first; it reports true without
        /// checking the result.
        /// </summary>
        public bool ToSend(UDPLiteData _Package)
        {
            SendMessage(_Package);
            return true; // 能拿到这个就返回成功先
        }

        /// <summary>
        /// 发送包。
        /// </summary>
        /// <param name="_Package">要发送的包。</param>
        /// <param name="_Callback">发送成功后回调。</param>
        public override bool ToSend(LiteData _Package, LiteClientEvent.OnSend _Callback = null)
        {
            // Returns false without sending when not connected; true means the send was started,
            // not that it finished.
            if (!DidConnected)
            {
                return false;
            }

            try
            {
                // The socket and callback travel with the send, so CbToSend ends the send on the
                // socket it began on even if m_Connector changes in the meantime.
                SendPackage _SendPackage = new SendPackage();
                _SendPackage._Socket = m_Connector;
                _SendPackage._Package = _Package;
                _SendPackage._Callback = _Callback;
                byte[] _Data = _SendPackage._Package.Data;
                SocketError error;
                var result = m_Connector.BeginSend(_Data, 0, _Data.Length, SocketFlags.None,
                    out error,
                    new AsyncCallback(CbToSend), _SendPackage);
                // A socket error here is only logged, and the method still returns true.
                if (error != SocketError.Success)
                {
                    BLog.OutputLogs("errorCode:" + error);
                    if (result != null)
                    {
                        BLog.E(this, "_Result.AsyncState:" + result.AsyncState.ToString() + ",CompletedSynchronously:" + result.CompletedSynchronously.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                BLog.E(this, "ToSend Exception:" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 发送后回调。
        /// </summary>
        /// <param name="_Result">异步结果。</param>
        void CbToSend(IAsyncResult _Result)
        {
            SendPackage _SendPackage = _Result.AsyncState as SendPackage;
            try
            {
                // EndSend throws if the send failed, and that skips both the callback and OnSend.
                _SendPackage._Socket.EndSend(_Result);

                if (_SendPackage._Callback != null)
                {
                    _SendPackage._Callback(this, new LiteClientEvent.EventArgsPackage(_SendPackage._Package));
                }

                OnSend(_SendPackage._Package);
            }
            catch (Exception ex)
            {
                BLog.E(this, "CbToSend: " + ex.Message);
            }
        }

        /// <summary>
        /// 见可否以连接服务器。
        /// </summary>
        public override bool DidConnected
        {
            // All four must hold: no connect pending, a socket exists, that socket is connected,
            // and the buffer set by ToConnect is present.
            get { return !m_PendingToConnect && m_Connector != null && m_Connector.Connected && m_Buffer != null; }
        }

        /// <summary>
        /// 获取接收缓冲区大小。
        /// </summary>
        public override int ReceiveBufferSize
        {
            get { return DidConnected ? m_Connector.ReceiveBufferSize : 0; }
        }

        /// <summary>
        /// 获取发送缓冲区大小。
        /// </summary>
        public override int SendBufferSize
        {
            get { return DidConnected ? m_Connector.SendBufferSize : 0; }
        }

        /// <summary>
        /// 获取连接服务器信息。
        /// 如:IP:127.0.0.1 Port:6666
        /// </summary>
        public override string Information
        {
            get { return DidConnected ? m_Connector.LocalEndPoint.ToString() : base.ToString() + " - None"; }
        }

        /// <summary>
        /// Cleans up only a socket that exists but is no longer connected; a live connection is
        /// left alone.
        /// </summary>
        private void _Disconnect()
        {
            if (m_Connector != null
                && !m_Connector.Connected)
            {
                try
                {
                    m_Connector.Disconnect(true);
                }
                catch (Exception ex)
                {
                    BLog.E(this, "_Disconnect: " + ex.Message);
                }
                m_Connector.Close();
                m_Connector = null;
            }
        }

        /// <summary>
        /// 释放资源。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放资源。
        /// </summary>
        /// <param name="_Disposing">是否释放实例化对象。</param>
        protected virtual void Dispose(bool _Disposing)
        {
            // Closes the socket without Shutdown and without calling OnDisconnect; the UDP channel
            // is not touched.
            if (m_Connector != null)
            {
                m_Connector.Close();
            }
            m_Connector = null;
        }

        /// <summary>
        /// 需要发送的包。
        /// </summary>
        class SendPackage
        {
            public Socket _Socket;
            public LiteData _Package;
            public LiteClientEvent.OnSend _Callback;
        }
    }
}
