namespace RENLABEX.Game
{
    /// <summary>
    /// NotOpen is 0; values 1 to 3 track matching progress in order.
    /// </summary>
    public enum ESoloWar1V1State
    {
        /// <summary>
        /// 未开启.
        /// </summary>
        NotOpen = 0,

        /// <summary>
        /// 可以匹配.
        /// </summary>
        CanMatch = 1,

        /// <summary>
        /// 正在匹配.
        /// </summary>
        Matching = 2,

        /// <summary>
        /// 已经匹配.
        /// </summary>
        Matched = 3,
        // The solo war window's names of the same states.
        eSoloWarState_OutTheMatch = CanMatch,
        eSoloWarState_InTheMatch = Matching,
        eSoloWarState_InTheBattle = Matched,
    }
}
