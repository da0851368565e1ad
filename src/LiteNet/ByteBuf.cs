using System;

namespace LiteNet
{
    /// <summary>
    /// The receive buffer: received chunks are appended at the end, whole frames are taken from
    /// the front, and Regroup moves what is left back to the start of the buffer.
    /// </summary>
    public class ByteBuf
    {
        private byte[] m_Buff; // 缓存区。
        private int m_ReadPos; // 读位置。
        private int m_WritePos; // 写位置。

        /// <summary>
        /// 初始化缓存区大小。
        /// </summary>
        public void Init(int _Size)
        {
            m_Buff = new byte[_Size];
            m_ReadPos = 0;
            m_WritePos = 0;
        }

        /// <summary>
        /// 缓存区中未读取的数据大小。
        /// </summary>
        public int GetBuffValidSize()
        {
            return m_WritePos - m_ReadPos;
        }

        /// <summary>
        /// Appends _Len bytes of _Data. When the free space at the end is too small the data is
        /// first moved to the start; data that still does not fit throws, as the frame stream can
        /// no longer be trusted.
        /// </summary>
        public void AppendData(ref byte[] _Data, int _Len)
        {
            if (_Len <= 0)
            {
                return;
            }
            if (m_Buff.Length - m_WritePos < _Len)
            {
                Regroup();
            }
            if (m_Buff.Length - m_WritePos < _Len)
            {
                throw new Exception("ByteBuf overflow, valid:" + GetBuffValidSize() + " append:" + _Len);
            }
            Buffer.BlockCopy(_Data, 0, m_Buff, m_WritePos, _Len);
            m_WritePos += _Len;
        }

        /// <summary>
        /// Copies the first _Len bytes into _Data without taking them; false when fewer are
        /// buffered.
        /// </summary>
        public bool GetData(ref byte[] _Data, int _Len)
        {
            if (_Len > GetBuffValidSize() || _Len > _Data.Length)
            {
                return false;
            }
            Buffer.BlockCopy(m_Buff, m_ReadPos, _Data, 0, _Len);
            return true;
        }

        /// <summary>
        /// Takes the first _Len bytes into _Data; false (and nothing taken) when fewer are
        /// buffered.
        /// </summary>
        public bool PopData(ref byte[] _Data, int _Len)
        {
            if (!GetData(ref _Data, _Len))
            {
                return false;
            }
            m_ReadPos += _Len;
            return true;
        }

        /// <summary>
        /// 将未读取的数据移到缓存区开头。
        /// </summary>
        public void Regroup()
        {
            int _Valid = GetBuffValidSize();
            if (m_ReadPos > 0 && _Valid > 0)
            {
                Buffer.BlockCopy(m_Buff, m_ReadPos, m_Buff, 0, _Valid);
            }
            m_ReadPos = 0;
            m_WritePos = _Valid;
        }
    }
}
