namespace LiteNet
{
    /// <summary>
    /// //已解析 的消息数据
    /// </summary>
    public class MesaageData
    {
        /// <summary>
        /// ALiteClient routes UDP messages by type; all others go to the receive handler.
        /// </summary>
        public bool IsUDPLiteData => m_LiteData is UDPLiteData;//是udp 的消息

        /// <summary>
        /// //基础消息，做UDP调度的
        /// </summary>
        public ILiteData m_LiteData;

        /// <summary>
        /// //游戏消息
        /// </summary>
        public object m_GameData;
    }
}
