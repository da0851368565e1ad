/*
 * Sends one fixed-size packet with id 0xFFFF, filled with the byte 0x87, through LiteClient, and
 * checks it on arrival through LiteServer's receive event. The handler ignores other ids and
 * throws if the payload is missing, has the wrong length, or holds any other byte.
 */
using System;
using System.Net.Sockets;
using System.Runtime;

namespace LiteNet
{
    /*测试代码，测试超长数据包的通信
     */
    public class LiteTest
    {
        const ushort m_TestId = 0xFFFF;
        const uint m_TestLength = 8196;
        byte m_TestBuf = 0x87;
        protected LiteTest()
        {
            LiteServer.Instance.EvtOnReceive += OnReceiveBigData;
        }
        /// <summary>
        /// Initializing this field runs the constructor, which subscribes to the receive event.
        /// </summary>
        public static LiteTest Instance = new LiteTest();

        public void SendBigData()
        {
            LiteData data = new LiteData();
            data.Id = m_TestId;
            byte[] buf = new byte[m_TestLength];
            for (uint i = 0; i < buf.Length; ++i)
            {
                buf[i] = m_TestBuf;
            }
            data.Context = buf;
            LiteClient.Instance.ToSend(data, null);
        }

        void OnReceiveBigData(object sender, LiteServerEvent.EventArgsOnReceive e)
        {
            if (e.Package.Id != m_TestId)
                return;
            if (e.Package.Context == null || e.Package.Context.Length != m_TestLength)
                throw new Exception("The size of context has error!");

            byte[] buf = e.Package.Context;
            for (uint i = 0; i < buf.Length; ++i)
            {
                if (buf[i] != m_TestBuf)
                    throw new Exception("The context has error!");
            }

        }
    }
}
