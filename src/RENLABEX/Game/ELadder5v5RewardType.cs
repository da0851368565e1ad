namespace RENLABEX.Game
{
    /// <summary>
    /// Zero is NotOpen, so a default value hides the reward.
    /// </summary>
    public enum ELadder5v5RewardType
    {
        /// <summary>
        /// 未开启.
        /// </summary>
        NotOpen = 0,

        /// <summary>
        /// 可领取.
        /// </summary>
        CanGet = 1,

        /// <summary>
        /// 已领取.
        /// </summary>
        Got = 2,
        CanReceive = 3,
        Received = 4,
        InComplete = 5,
    }
}
