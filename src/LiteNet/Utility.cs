/*
 * Provides two helpers: Utility.LocalIPAddress looks up the first IPv4 address of this host, and
 * LitePing wraps Unity's Ping to report a round-trip time as text. LitePing.Do starts a
 * measurement, and ToString polls it and keeps the last finished result.
 */
using System;
using System.Net;
using System.Net.Sockets;
using LiteCommon;
using UnityEngine;

namespace LiteNet
{
    public static class Utility
    {
        /// <summary>
        /// Keeps the last address found, so a later lookup that fails or finds no IPv4 address
        /// returns the previous result.
        /// </summary>
        private static string m_LocalIPAddress = "";

        /// <summary>
        /// 获取本地IP地址。
        /// Server将该地址发送至Client,客户端通过连接该IP地址,访问指定Server。
        /// </summary>
        public static string LocalIPAddress
        {
            get
            {
                try
                {
                    IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());
                    if (ipEntry != null && ipEntry.AddressList != null)
                    {
                        for (int i = 0; i < ipEntry.AddressList.Length; i++)
                        {
                            IPAddress ip = ipEntry.AddressList[i];
                            // Only InterNetwork (IPv4) addresses are taken, and the first one in
                            // the list wins.
                            if (ip != null && ip.AddressFamily == AddressFamily.InterNetwork)
                            {
                                m_LocalIPAddress = ip.ToString();
                                break;
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    BLog.E("[LiteNet.Utility.LocalIPAddress] 异常捕捉: " + ee.Message + ee.StackTrace);
                }
                return m_LocalIPAddress;
            }
        }
    }

    public class LitePing
    {
        private Ping m_Ping = null;
        private long m_RoundtripTime = -1;
        private string m_Address = "";

        public LitePing()
        {
        }

        public void Do(string _Address)
        {
            try
            {
                // A new address resets the stored time to -1, so ToString shows none until that
                // address answers.
                if (m_Address != _Address)
                {
                    m_Address = _Address;
                    m_RoundtripTime = -1;
                    m_Ping = null;
                }
                // Each call starts a new Ping, even for the same address; the previous time stays
                // until this one finishes.
                m_Ping = new Ping(_Address);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 将计算ping转换成输出
        /// </summary>
        /// <returns>ping字符串</returns>
        public override string ToString()
        {
            // Polls the ping without blocking; the time is copied only once the ping reports done.
            if (m_Ping != null && m_Ping.isDone)
            {
                m_RoundtripTime = m_Ping.time;
            }

            if (m_RoundtripTime == -1)
            {
                return "none";
            }
            return m_RoundtripTime + "ms";
        }
    }
}
