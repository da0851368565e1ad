/*
 * Builds and parses the TCP frame used by LiteClient: an 8-byte header of split marker, size and
 * message id, then the body. Reading Head recomputes the size from Context, and Data joins a fresh
 * Head to the body. Setting Data parses the header through Head and copies exactly the announced
 * number of body bytes.
 */
using System;

namespace LiteNet
{
    public class LiteData : ILiteData
    {
        struct HeadData
        {
            public ushort id; // id
            public ushort keep; // keep
            public uint size; // size

            public HeadData(ushort _Id = 0, ushort _Keep = 0, uint _Size = 0)
            {
                id = _Id;
                keep = _Keep;
                size = _Size;
            }

            /// <summary>
            /// Header length of 2 split bytes, 4 size bytes and 2 id bytes; the Head getter sizes
            /// its array with this.
            /// </summary>
            public uint Length
            {
                get { return 8; } // 2+4+2。
            }
        };

        private HeadData m_HeadData;
        private byte[] m_Context;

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
                // A null Context counts as an empty body.
                var _Context = Context;
                m_HeadData.size = (uint) (_Context != null ? _Context.Length : 0); // 更新包体大小。
                // Split (Ushort-2Bytes) 分割符。
                // Size  (Uint-4Bytes) 大小,即 Id + 消息体。
                // Id    (Ushort-2Bytes) 消息号。
                var data = new byte[m_HeadData.Length];
                byte[] Split = BitConverter.GetBytes((ushort) (0x7F)); // 数据帧分割符,用于分析这个包是否属于当前协议。
                data[0] = Split[1];
                data[1] = Split[0];
                // The size field counts the 2 id bytes plus the body: a 10-byte body gives 12, and
                // Data then returns 18 bytes. Each field is written with its BitConverter bytes
                // reversed, and the setter reverses them back.
                byte[] Size = BitConverter.GetBytes(m_HeadData.size + 2); // 数据截止位置。
                data[2] = Size[3];
                data[3] = Size[2];
                data[4] = Size[1];
                data[5] = Size[0];
                byte[] Id = BitConverter.GetBytes(m_HeadData.id);
                data[6] = Id[1];
                data[7] = Id[0];
                return data;
            }
            set
            {
                var data = value;
                if (data == null || data.Length < 8)
                {
                    throw new Exception("head data length error");
                }
                // Keep is taken from the first two bytes, where the getter writes the split
                // marker; LiteClient checks that marker before it builds a package.
                ushort _Keep = BitConverter.ToUInt16(new byte[] {data[1], data[0]}, 0);
                uint Size = BitConverter.ToUInt32(new byte[] {data[5], data[4], data[3], data[2]}, 0);
                // A size below 2 cannot cover the id field, so it is rejected; the stored size is
                // the body length, the field minus 2.
                if (Size < 2)
                {
                    throw new Exception("head size error");
                }
                m_HeadData.keep = _Keep;
                m_HeadData.id = BitConverter.ToUInt16(new byte[] {data[7], data[6]}, 0);
                m_HeadData.size = Size - 2;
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
                // The buffer must hold the whole announced body after the 8 header bytes, and
                // extra trailing bytes are ignored. For 18 bytes with size field 12, the body is
                // bytes 8 to 17.
                if (m_HeadData.size > (uint) (value.Length - 8))
                {
                    throw new Exception("context size error");
                }
                var _Context = new byte[m_HeadData.size];
                Buffer.BlockCopy(value, 8, _Context, 0, _Context.Length);
                Context = _Context; // 写入协议体
            }
        }
    }
}
