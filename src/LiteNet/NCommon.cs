/*
 * Declares the shared network contracts: a byte-backed UDP message type, client and server
 * interfaces whose connect, send and shutdown calls each take an optional callback, and a packet
 * interface with two ushort properties and two byte arrays. The server also exposes Tick and its
 * Connections keyed by uint, the same id type its ToSend uses to choose or exclude recipients.
 */
namespace LiteNet
{
    // UDP通讯类型
    public enum EUDP_MSG_TYPE : byte
    {
        NONE = 0,               // 无效
        CONNECT = 1,            // 请求连接
        CLOSE = 2,              // 断开链接
        DATA = 3,               // 有效数据
        CHECK = 4,              // 校验数据，用于确认链接
    };

    public interface ILiteClient
    {
        void ToConnect(string _Ip, int _Port, LiteClientEvent.OnConnect _Callback = null);

        void ToDisconnect(LiteClientEvent.OnDisconnect _Callbakc = null);

        bool ToSend(LiteData _Package, LiteClientEvent.OnSend _Callback = null);

        bool DidConnected { get; }

        int ReceiveBufferSize { get; }

        int SendBufferSize { get; }

        string Information { get; }
    }

    public interface ILiteServer
    {
        void ToStart(int _Port, int _Count, LiteServerEvent.OnStart _Callback = null);

        void ToEnd(LiteServerEvent.OnEnd _Callback = null);

        void ToSend(LiteData _Package, LiteServerEvent.OnSend _Callback = null, uint[] _ClientIds = null, uint[] _ExcludeIds = null);

        void Tick();

        bool DidStarted { get; }

        int ReceiveBufferSize { get; }

        int SendBufferSize { get; }

        string Information { get; }

        System.Collections.Generic.Dictionary<uint, Connection> Connections { get; }
    }

    // !数据包接口
    public interface ILiteData
    {
        ushort Id { get; set; }

        ushort Keep { get; set; }

        byte[] Context { get; set; }

        byte[] Data { get; set; }
    }
}
