/*
 * Runs a TCP server that accepts many clients, keeps each as a Connection keyed by its generated
 * client_id, and sends LiteData packages to all clients or to chosen ones. ToStart binds the
 * listener and starts an accept loop: CbBeginAccept registers each connection, calls OnAccept,
 * starts that connection's receive loop and posts the next accept. CbBeginReceive buffers incoming
 * bytes per connection; when a read returns zero bytes it removes the connection and calls
 * OnClose. Callback threads and public methods share m_ConnectionDict and lock it here, and
 * DidStarted only tracks whether m_Listener is set.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using LiteCommon;
using LiteCommon.Coroutine;

namespace LiteNet
{
    /// <summary>
    /// Server类,支持多客户端。
    /// </summary>
    public class LiteServer : ALiteServer, IDisposable
    {
        /// <summary>
        /// Single shared instance; the constructor is protected, so other code uses this or a
        /// subclass.
        /// </summary>
        public static LiteServer Instance = new LiteServer();
        /// <summary>
        /// Public, and also returned by Connections, so code outside this class can read or change
        /// it without taking the lock used here.
        /// </summary>
        public Dictionary<uint, Connection> m_ConnectionDict;
        private Socket m_Listener;

        protected LiteServer()
        {
            m_ConnectionDict = new Dictionary<uint, Connection>();
        }

        /// <summary>
        /// 启动服务器,异步监听连接。
        /// </summary>
        /// <param name="_Port">端口号。</param>
        /// <param name="_Count">最大监听数。</param>
        /// <param name="_Callback">启动成功后回调。</param>
        public override void ToStart(int _Port, int _Count, LiteServerEvent.OnStart _Callback = null)
        {
            // A second start while a listener exists does nothing.
            if (DidStarted)
            {
                return;
            }

            try
            {
                // Binds to the first address the host name resolves to, using that address's
                // family.
                IPAddress[] ip_addresss = Dns.GetHostAddresses(Dns.GetHostName());
                if (ip_addresss.Length == 0)
                {
                    throw new Exception("Can't get the host address");
                }
                m_Listener = new Socket(ip_addresss[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                var ip_ep = new IPEndPoint(ip_addresss[0], _Port);
                m_Listener.Bind(ip_ep);
                // _Count is passed as the listen backlog, the queue of pending connections, not as
                // a limit on accepted clients.
                m_Listener.Listen(_Count);
                // The listener itself is the async state, so CbBeginAccept can post new accepts on
                // the same socket.
                m_Listener.BeginAccept(CbBeginAccept, m_Listener);
                if (_Callback != null)
                {
                    _Callback(this, EventArgs.Empty);
                }
                // The callback runs before OnStart, and both run only after Bind, Listen and
                // BeginAccept have succeeded.
                OnStart();
            }
            catch (Exception ex)
            {
                // Any start failure is logged. DidStarted stays false, and no callback or
                // OnStart is raised.
                BLog.E(this, "ToStart: " + ex.Message);
                m_Listener = null;
            }
        }

        /// <summary>
        /// 开始异步监听后回调,即:异步连接。
        /// </summary>
        /// <param name="_Result">异步结果。</param>
        private void CbBeginAccept(IAsyncResult _Result)
        {
            Socket _Socket = _Result.AsyncState as Socket;

            try
            {
                // 接收连接后,加入列表。
                Connection handler = new Connection();
                // EndAccept happens inside Init; on failure the catch below re-arms the accept.
                handler.Init(_Socket, _Result);
                // Entries are added from the accept callback thread, so access in this class
                // locks the dictionary.
                lock (m_ConnectionDict) m_ConnectionDict.Add(handler.client_id, handler);

                // OnAccept runs before the first receive is posted.
                OnAccept(handler);

                handler.socket.BeginReceive(handler.buff, 0, handler.buff.Length, SocketFlags.None,
                    CbBeginReceive, handler);
                // The next accept is posted only after the new connection is set up; if Init, Add
                // or BeginReceive throws, the catch posts it instead.
                _Socket.BeginAccept(CbBeginAccept, _Socket);
            }
            catch (Exception ex)
            {
                BLog.E(this, "CbBeginAccept: " + ex.Message);
                // After ToEnd has cleared m_Listener, the closed socket fails here and no new
                // accept is posted, which ends the loop.
                if (m_Listener == _Socket)
                {
                    try
                    {
                        _Socket.BeginAccept(CbBeginAccept, _Socket);
                    }
                    catch (Exception e)
                    {
                        BLog.E(this, "CbBeginAccept: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 开始异步接收数据。
        /// </summary>
        /// <param name="_Result">异步结果。</param>
        private void CbBeginReceive(IAsyncResult _Result)
        {
            // Each receive carries its own Connection, so many clients are read in parallel, each
            // with its own buff and byteBuff.
            Connection connection = _Result.AsyncState as Connection;
            var _Recon = true;
            try
            {
                if (connection.socket.Connected)
                {
                    int _len = connection.socket.EndReceive(_Result);

                    if (_len > 0)
                    {
                        connection.byteBuff.AppendData(ref connection.buff, _len); // 拷贝到缓存区。
                        // At least 7 buffered bytes are needed before a header is examined; fewer
                        // stay buffered for the next read.
                        var headdatasize = 7;

                        var _LeftLength = connection.byteBuff.GetBuffValidSize();
                        while (_LeftLength >= headdatasize)
                        {
                            // ----------------------------- LITE START ----------------------------- 
                            // 数据通讯协议格式为:
                            // Split (Ushort-2Bytes) 分割符。
                            // Keep  (Ushort-2Bytes) 硬保持(心跳信号)。
                            // Size  (Uint-4Bytes) 总大小。【注意:不包括 分割符 + 心跳大小】
                            // Send  (1 - 2个字节) 1-自动重试，2-需要确认发送
                            // Id    (Ushort-2Bytes) 消息号。

                            byte[] _HeadData = new byte[headdatasize];
                            connection.byteBuff.GetData(ref _HeadData, headdatasize);
                            // A wrong marker throws, and the catch below drops everything buffered
                            // for this connection, so parsing can restart on later bytes.
                            ushort _Split = BitConverter.ToUInt16(new byte[] {_HeadData[1], _HeadData[0]}, 0);
                            if (_Split != 0x7F)
                            {
                                throw new Exception("Receive message split tag error ");
                                // 当前数据流数据格式有问题。
                            }
                            bool _CompleteData = false;
                            LiteData _package = new LiteData();

                            UInt32 _size = 0;
                            int _c = 0;
                            for (int i = 2; i < _HeadData.Length; i++)
                            {
                                byte _cl = _HeadData[i];

                            }

                            if (!_CompleteData)
                            {
                                break;
                            }

                            byte[] _Data = new byte[_size + _c];
                            connection.byteBuff.PopData(ref _Data, _Data.Length);
                            _package.Data = _Data;

                            // Each parsed package is reported with the id of the connection it
                            // arrived on.
                            OnReceive(_package, connection.client_id);

                            // 解析完一次数据。
                            connection.byteBuff.Regroup();
                            // ------------------------------------------------------------------
                        }
                    }
                    else
                    {
                        // Zero bytes means the client closed its side, so it is removed from the
                        // dictionary, OnClose is called and no further receive is posted.
                        lock (m_ConnectionDict) m_ConnectionDict.Remove(connection.client_id);
                        OnClose(connection);
                        _Recon = false;
                    }
                }
            }
            catch (Exception ex)
            {
                BLog.E(this, "CbBeginReceive: " + ex.Message);
                // 丢弃无法解析的缓存数据。
                byte[] _Bad = new byte[connection.byteBuff.GetBuffValidSize()];
                connection.byteBuff.PopData(ref _Bad, _Bad.Length);
                connection.byteBuff.Regroup();
            }
            // Receiving is posted again after errors too, as long as the socket still reports
            // connected.
            if (_Recon && connection.socket.Connected)
            {
                connection.socket.BeginReceive(connection.buff, 0, connection.buff.Length, SocketFlags.None,
                    CbBeginReceive, connection);
            }
        }

        /// <summary>
        /// 停止服务器。
        /// </summary>
        /// <param name="_Callback"></param>
        public override void ToEnd(LiteServerEvent.OnEnd _Callback = null)
        {
            if (!DidStarted)
            {
                return;
            }

            // Any exception in this block is swallowed, and in that case the callback and OnEnd
            // are skipped.
            try
            {
                // Clearing m_Listener first makes DidStarted false and stops the accept loop at
                // its next callback.
                m_Listener.Close();
                m_Listener = null;

                // 释放连接。
                lock (m_ConnectionDict)
                foreach (Connection handler in m_ConnectionDict.Values)
                {
                    try
                    {
                        // If Shutdown throws, the socket is still closed in the catch, so the loop
                        // goes on with the other connections.
                        handler.socket.Shutdown(SocketShutdown.Both);
                        handler.socket.Close();

                    }
                    catch (Exception ex)
                    {
                        BLog.E(this, "ToEnd: " + ex.Message);
                        handler.socket.Close();
                    }

                    
                }
                // The dictionary is emptied after every socket has been closed.
                lock (m_ConnectionDict) m_ConnectionDict.Clear();

                if (_Callback != null)
                {
                    _Callback(this, EventArgs.Empty);
                }

                OnEnd();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 判断元素_Item是否存在于数组_Array中。
        /// </summary>
        /// <param name="_Item">元素。</param>
        /// <param name="_Array">数组。</param>
        /// <returns>返回一个bool值,元素_Item是否存在于数组_Array中。</returns>
        private bool Has(uint _Item, uint[] _Array)
        {
            // A null array matches nothing, so a null exclude list excludes no client.
            if (_Array == null)
            {
                return false;
            }

            foreach (var e in _Array)
            {
                if (_Item == e)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 向指定客户端,发送数据包
        /// </summary>
        /// <param name="_Package">数据包。</param>
        /// <param name="_Callback">发送成功后,回调。</param>
        /// <param name="_ClientIds">被发送者。</param>
        /// <param name="_ExcludeIds">谁发来的</param>
        public override void ToSend(LiteData _Package,
            LiteServerEvent.OnSend _Callback = null,
            uint[] _ClientIds = null,
            uint[] _ExcludeIds = null)
        {
            // _Send starts as false, so the callback runs only if some client was sent to.
            var _Send = false;

            // The whole send runs under the dictionary lock and Socket.Send blocks, so accepts and
            // closes wait until every send is done.
            lock (m_ConnectionDict)
            if (_ClientIds == null)
            {
                foreach (Connection conn in m_ConnectionDict.Values)
                {
                    if (!Has(conn.client_id, _ExcludeIds) && conn != null && conn.socket.Connected)
                    {
                        // Data is rebuilt for each recipient, because the LiteData getter
                        // assembles a new header and body array on every read.
                        conn.socket.Send(_Package.Data);
                        _Send = true;
                    }
                }
            }
            else
            {
                // With explicit ids, an id that is excluded, unknown or not connected is skipped,
                // and an id listed twice is sent to twice.
                foreach (uint _Id in _ClientIds)
                {
                    if (!Has(_Id, _ExcludeIds))
                    {
                        Connection handler;
                        m_ConnectionDict.TryGetValue(_Id, out handler);
                        if (handler != null && handler.socket.Connected)
                        {
                            handler.socket.Send(_Package.Data);
                            _Send = true;
                        }
                    }
                }
            }

            if (_Callback != null & _Send)
            {
                _Callback(this, new LiteServerEvent.EventArgsOnSend(_Package, _ClientIds, _ExcludeIds));
            }
        }

        /// <summary>
        /// 启动状态。
        /// DidStarted
        /// </summary>
        public override bool DidStarted
        {
            get { return m_Listener != null; }
        }

        /// <summary>
        /// 接收缓冲区大小。
        /// </summary>
        public override int ReceiveBufferSize
        {
            // These sizes belong to the listening socket, not to any client connection.
            get { return DidStarted ? m_Listener.ReceiveBufferSize : 0; }
        }

        /// <summary>
        /// 发送缓存区大小。
        /// </summary>
        public override int SendBufferSize
        {
            get { return DidStarted ? m_Listener.SendBufferSize : 0; }
        }

        /// <summary>
        /// 获取服务器信息。
        /// 如:IP:127.0.0.1 Port:6666
        /// </summary>
        public override string Information
        {
            get { return DidStarted ? m_Listener.LocalEndPoint.ToString() : base.ToString() + " - None"; }
        }

        public override Dictionary<uint, Connection> Connections
        {
            get { return m_ConnectionDict; }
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
        /// <param name="_Disposing">是否释放对象。</param>
        protected virtual void Dispose(bool _Disposing)
        {
            // Unlike ToEnd, this closes sockets without Shutdown and runs no callbacks.
            if (m_Listener != null)
            {
                m_Listener.Close();
                m_Listener = null;
            }
            lock (m_ConnectionDict)
            {
                foreach (Connection handler in m_ConnectionDict.Values)
                {
                    handler.socket.Close();
                }
                m_ConnectionDict.Clear();
            }
        }
    }
}
