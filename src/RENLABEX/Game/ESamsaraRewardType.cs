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
        // The samsara window's names of the declared rewards (the day's reward panel's own button takes the day's reward).
        ESamsaraRewardType_RANK = DayReward,
        ESRT_DAILY_REWARD = DayReward,
        ESRT_REWARD = FirstReward,
    }
}
