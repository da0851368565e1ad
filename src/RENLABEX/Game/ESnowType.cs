namespace RENLABEX.Game
{
    /// <summary>
    /// 由天气系统确定下雪
    /// </summary>
    public enum ESnowType
    {
        /// <summary>
        /// Zero means no snow; 1 to 3 give increasing amounts per tile hit.
        /// </summary>
        None = 0,
        /// <summary>
        /// 砸到瓷砖上为单个
        /// </summary>
        ASnowFlake = 1,
        /// <summary>
        /// 砸到瓷砖上为多个
        /// </summary>
        ABunchOfSnowFlake = 2,
        /// <summary>
        /// 砸到瓷砖上为多个
        /// </summary>
        LotsOfSnowFlake = 3,
        Type1 = ASnowFlake,
        Type2 = ABunchOfSnowFlake,
        Type3 = LotsOfSnowFlake,
    }
}
