namespace RENLABEX.Game
{
    /// <summary>
    /// 镖车状态
    /// </summary>
    public enum DartCarState
    {
        /// <summary>
        /// Zero is Normal, so a default value reads as an intact cart.
        /// </summary>
        Normal = 0, //正常
        Borken = 1, //破碎
        Dead = Borken,
    }
}
