using System.Net.Sockets;

namespace LiteNet
{
    /// <summary>
    /// 连接信息。
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// Each connection gets a 65535-byte receive chunk and a 327675-byte reassembly buffer, the
        /// same as LiteClient.
        /// </summary>
        static int maxBuffSize = 65535;
        public uint client_id;
        public Socket socket;
        public byte[] buff;
        public ByteBuf byteBuff;

        /// <summary>
        /// 初始化。
        /// </summary>
        /// <param name="socket">监听器。</param>
        /// <param name="_Result">异步结果。</param>
        public void Init(Socket socket, System.IAsyncResult _Result)
        {
            buff = new byte[maxBuffSize];
            byteBuff = new ByteBuf();
            byteBuff.Init(maxBuffSize*5);
            client_id = ClientId.Instance.Generate();
            // EndAccept runs last, so if it throws, the id has already been used up and
            // this.socket is left null.
            this.socket = socket.EndAccept(_Result);
        }

        /// <summary>
        /// 获取连接客户端的信息。
        /// </summary>
        /// <returns>返回连接客户端信息。如:IP:127.0.0.1 Port:15123 Id:1。</returns>
        public override string ToString()
        {
            // This shows the remote client's address.
            return socket == null || !socket.Connected
                ? base.ToString() + " - None"
                : "id:" + client_id + " | " + socket.RemoteEndPoint.ToString();
        }
    }
}
