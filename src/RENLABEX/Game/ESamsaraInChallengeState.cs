namespace RENLABEX.Game
{
    /// <summary>
    /// Values after None 0 follow the challenge flow: Rank 1, Boss 2, End 3.
    /// </summary>
    public enum ESamsaraInChallengeState
    {
        /// <summary>
        /// Not in a challenge.
        /// </summary>
        None = 0,
        /// <summary>
        /// 等待玩家入场
        /// </summary>
        Rank ,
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
