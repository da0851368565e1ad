/*
 * Declares the delegate signatures and EventArgs carriers used by the client and server classes:
 * LiteClientEvent covers connect, send, receive, message parsing and disconnect, and
 * LiteServerEvent covers start, end, accept, close, send and receive. The nested argument classes
 * only hold the references passed to their constructors, so handlers get the same package and
 * connection objects the sender used.
 */
using System;

namespace LiteNet
{
    public class LiteClientEvent
    {
        #region Client

        // 连接服务器类。
        public delegate void OnConnect(object sender,EventArgs e);

        // 发送数据后。
        public delegate void OnSend(object sender, EventArgsPackage e);

        // 接收到数据后
        public delegate void OnReceive(object sender, MesaageData _MessageData);

        //UDP数据包接受
        public delegate void OnReceiveUdp(object sender, MesaageData _MessageData);
        // 解析消息
        public delegate MesaageData OnAsyncAnalysisMessage(object sender, EventArgsPackage e);
        // 断开。
        public delegate void OnDisconnect(object sender, EventArgs e);

        /// <summary>
        /// Carries the package a client send finished with; LiteClient passes the LiteData it sent
        /// to the OnSend callback through this.
        /// </summary>
        public class EventArgsPackage : EventArgs
        {
            public ILiteData Package;

            public EventArgsPackage(ILiteData _Package)
            {
                Package = _Package;
            }
        }
        #endregion
    }

    public class LiteServerEvent
    {
        #region Server

        // 开始监听。
        public delegate void OnStart(object sender, EventArgs e);

        // 结束监听。
        public delegate void OnEnd(object sender, EventArgs e);

        // 开始连接。
        public delegate void OnAccept(object sender, EventArgsConnection e);

        // 关闭版本客户端
        public delegate void OnClose(object sender, EventArgsConnection e);

        // 向客户端发送数据后。
        public delegate void OnSend(object sender, EventArgsOnSend e);

        // 接收一条数据后。
        public delegate void OnReceive(object sender, EventArgsOnReceive e);

        /// <summary>
        /// Wraps the Connection that was accepted or closed, which gives handlers its client_id and
        /// socket.
        /// </summary>
        public class EventArgsConnection : EventArgs
        {
            public Connection ConnectHandler;

            public EventArgsConnection(Connection _ConnectHandler)
            {
                ConnectHandler = _ConnectHandler;
            }
        }

        /// <summary>
        /// ClientIds and ExcludeIds are the arrays given to LiteServer.ToSend, and either may be
        /// null; a null ClientIds there meant every connected client.
        /// </summary>
        public class EventArgsOnSend : EventArgs
        {
            public LiteData Package;
            public uint[] ClientIds;
            public uint[] ExcludeIds;

            public EventArgsOnSend(LiteData _Package, uint[] _ClientIds, uint[] _ExcludeIds)
            {
                Package = _Package;
                ClientIds = _ClientIds;
                ExcludeIds = _ExcludeIds;
            }
        }

        public class EventArgsOnReceive : EventArgs
        {
            public LiteData Package;
            public uint ClientId;

            public EventArgsOnReceive(LiteData _Package, uint _ClientId)
            {
                Package = _Package;
                ClientId = _ClientId;
            }
        }
        #endregion
    }
}
