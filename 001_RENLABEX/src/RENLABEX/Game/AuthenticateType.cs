namespace RENLABEX.Game
{
    /// <summary>
    /// 鉴定类型
    /// </summary>
    public enum AuthenticateType
    {
        /// <summary>
        /// None
        /// </summary>
        None = -1,

        /// <summary>
        /// 未完成
        /// </summary>
        Incomplete = 0,

        /// <summary>
        /// 完成
        /// </summary>
        Complete = 1  
    }
}
