namespace RENLABEX.Game
{
    /// <summary>
    /// 活动中排行类型.
    /// </summary>
    public enum EActivityRankType
    {
        /// <summary>
        /// 充值榜.
        /// </summary>
        EActivityRankType_Recharge = 209,

        /// <summary>
        /// 消费榜.
        /// </summary>
        EActivityRankType_Cost = 211,
        EART_HighestReCharge = 212,
        EART_HighestConsumeCoin = 213,
    }
}
