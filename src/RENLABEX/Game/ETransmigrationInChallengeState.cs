namespace RENLABEX.Game
{
    /// <summary>
    /// Mirrors ESamsaraInChallengeState value for value; keep the two in step.
    /// </summary>
    public enum ETransmigrationInChallengeState
    {
        /// <summary>
        /// Not in a challenge.
        /// </summary>
        None = 0,
        /// <summary>
        /// 等待玩家入场
        /// </summary>
        Rank,
        /// <summary>
        /// boss战
        /// </summary>
        Boss,
        /// <summary>
        /// 结束
        /// </summary>
        End,
    }
}
