/*
 * Builds and parses datagrams for LiteClient's UDP channel: a 7-byte header of split marker,
 * sequence number and message type, then the body; for the DATA type the header grows to 9 bytes
 * with a message id. Reading Head stamps the next value of the shared Number counter. Setting Head
 * compares the incoming number with ServerNumber and sets m_bTimeOut on stale datagrams, which
 * ReceiveMessage then drops.
 */
using System;

namespace LiteNet
{
    public class UDPLiteData : ILiteData
    {
        struct HeadData
        {
            public ushort id; // id
            public ushort keep; // keep
            public uint size; // size
            public uint number; // number

            public HeadData(ushort _Id = 0, ushort _Keep = 0, uint _Size = 0, uint _Number = 0)
            {
                id = _Id;
                keep = _Keep;
                size = _Size;
                number = _Number;
            }

            /// <summary>
            /// Always 9, the DATA header size; Head and Data pick 7 or 9 from m_eType instead of
            /// using this.
            /// </summary>
            public uint Length
            {
                get { return 9; } // 2+4+1+2。
            }
        };

        private HeadData m_HeadData;
        private byte[] m_Context;

        /// <summary>
        /// Number is the outgoing sequence shared by every instance. ServerNumber is the highest
        /// incoming number seen so far. Both are reset in CloseUdp, and they are touched from more
        /// than one thread; only the increment of Number is locked.
        /// </summary>
        public static uint Number = 0;
        private static readonly object NumberLock = new object();
        public static uint ServerNumber = 0;

        /// <summary>
        /// Chooses the header form: DATA adds the 2-byte id, and every other type has none.
        /// </summary>
        public EUDP_MSG_TYPE m_eType;
        /// <summary>
        /// Set by the Head setter when the datagram's number is below ServerNumber.
        /// </summary>
        public bool m_bTimeOut = false;

        public ushort Id
        {
            get { return m_HeadData.id; }
            set { m_HeadData.id = value; }
        }

        public ushort Keep
        {
            get { return m_HeadData.keep; }
            set { m_HeadData.keep = value; }
        }

        public byte[] Head
        {
            get
            {
                // Each read of Head or Data uses up a sequence number, so a package read twice
                // goes out with two different numbers.
                m_HeadData.size = Context != null ? (uint) Context.Length : 0; // 更新包体大小。
                // Split  (Ushort-2Bytes) 分割符。
                // Number (Uint-4Bytes) 包序列。
                // Type   (Byte-1Byte) 消息类型。
                // Id     (Ushort-2Bytes) 消息号,仅DATA类型。

                byte[] data = null;
                if (m_eType == EUDP_MSG_TYPE.DATA)
                {
                    data = new byte[9];
                }
                else
                {
                    data = new byte[7];
                }

                byte[] Split = BitConverter.GetBytes((ushort) (0x7F)); // 数据帧分割符,用于分析这个包是否属于当前协议。
                data[0] = Split[1];
                data[1] = Split[0];
                lock (NumberLock)
                {
                    m_HeadData.number = Number++;
                }
                byte[] NumberBytes = BitConverter.GetBytes(m_HeadData.number);
                data[2] = NumberBytes[3];
                data[3] = NumberBytes[2];
                data[4] = NumberBytes[1];
                data[5] = NumberBytes[0];
                // The type is stored as one raw byte, so EUDP_MSG_TYPE values are expected to fit
                // in a byte.
                data[6] = (byte) m_eType;
                if (m_eType == EUDP_MSG_TYPE.DATA)
                {
                    byte[] Id = BitConverter.GetBytes(m_HeadData.id);
                    data[7] = Id[1];
                    data[8] = Id[0];
                }
                return data;
            }
            set
            {
                var data = value;
                // The type byte is read for the DATA length check, so a 7- or 8-byte DATA datagram
                // is rejected.
                if (data == null || data.Length < 7 ||
                    ((EUDP_MSG_TYPE) data[6] == EUDP_MSG_TYPE.DATA && data.Length < 9))
                {
                    throw new Exception("head data length error");
                }
                ushort _Keep = BitConverter.ToUInt16(new byte[] {data[1], data[0]}, 0);
                m_HeadData.keep = _Keep;
                m_HeadData.number = BitConverter.ToUInt32(new byte[] {data[5], data[4], data[3], data[2]}, 0);
                // A number equal to ServerNumber is accepted, so repeats of the latest datagram
                // pass and only older ones are flagged. After 5, 7, 6 the third is flagged and
                // ServerNumber stays 7.
                if (m_HeadData.number < ServerNumber)
                {
                    m_bTimeOut = true;
                }
                else
                {
                    ServerNumber = m_HeadData.number;
                }
                m_eType = (EUDP_MSG_TYPE) data[6];
                if (m_eType == EUDP_MSG_TYPE.DATA)
                {
                    m_HeadData.id = BitConverter.ToUInt16(new byte[] {data[8], data[7]}, 0);
                    // The body is whatever follows the header: a 14-byte DATA datagram has a
                    // 5-byte body, and a 12-byte datagram of another type also has 5.
                    m_HeadData.size = (uint) data.Length - 9;
                }
                else
                {
                    m_HeadData.size = (uint) data.Length - 7;
                }
            }
        }

        public byte[] Context
        {
            get { return m_Context; }
            set { m_Context = value; }
        }

        public byte[] Data
        {
            get
            {
                var _Context = Context;
                byte[] _Head = Head; // 预获取包头的目的是为了,以防止中途数据有改变。
                var _Data = new byte[_Head.Length + (_Context != null ? _Context.Length : 0)];
                Buffer.BlockCopy(_Head, 0, _Data, 0, _Head.Length);
                if (_Context != null)
                {
                    Buffer.BlockCopy(_Context, 0, _Data, _Head.Length, _Context.Length);
                }
                return _Data;
            }
            set
            {
                if (value == null)
                {
                    throw new Exception("can't be null");
                }
                Head = value; // 写入协议头信息。
                // Head must be set first, because it fixes m_eType and size, which decide the 7-
                // or 9-byte offset here.
                var _Context = new byte[m_HeadData.size];
                int _Offset = 0;
                if (m_eType == EUDP_MSG_TYPE.DATA)
                {
                    _Offset = 9;
                }
                else
                {
                    _Offset = 7;
                }
                Buffer.BlockCopy(value, _Offset, _Context, 0, _Context.Length);
                Context = _Context; // 写入协议体
            }
        }
    }
}
