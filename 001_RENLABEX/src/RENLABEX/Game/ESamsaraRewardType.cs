namespace RENLABEX.Game
{
    /// <summary>
    /// Implicit numbering None 0, FirstReward 1, DayReward 2.
    /// </summary>
    public enum ESamsaraRewardType
    {
        /// <summary>
        /// No reward.
        /// </summary>
        None,
        /// <summary>
        /// 首通奖励
        /// </summary>
        FirstReward, 
        /// <summary>
        /// 每日奖励
        /// </summary>
        DayReward, 
        ESamsaraRewardType_RANK = 3,
        ESRT_DAILY_REWARD = 4,
        ESRT_REWARD = 5,
    }
}
