namespace RENLABEX.Game
{
    /// <summary>
    /// Mirrors ESamsaraLevelState value for value; OpenUnChallenge is the last value, 4.
    /// </summary>
    public enum ETransmigrationLevelState
    {
        /// <summary>
        /// Default, state unknown.
        /// </summary>
        None = 0,
        /// <summary>
        /// 未开通
        /// </summary>
        Lock,
        /// <summary>
        /// 已开通
        /// </summary>
        Open,
        /// <summary>
        /// 已经通过
        /// </summary>
        ChallengeFinsh,
        /// <summary>
        /// 未挑战过 未通关过 但可开启
        /// </summary>
        OpenUnChallenge,
    }
}
