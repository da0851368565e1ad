namespace RENLABEX.Game
{
    /// <summary>
    /// Implicit numbering from 0; OpenUnChallenge is 4 even though it logically precedes
    /// ChallengeFinsh.
    /// </summary>
    public enum ESamsaraLevelState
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
        // The samsara and transmigration views' names of the declared states: the current mirror is Open, those after it
        // OpenUnChallenge, those passed ChallengeFinsh.
        ESLS_FINISH = ChallengeFinsh,
        ESLS_MAX = 6,
        Finished = ChallengeFinsh,
        CanChallenge = OpenUnChallenge,
        CurrentChallenge = Open,
        Locking = Lock,
        LightOn = Open,
    }
}
