namespace RENLABEX.Game
{
    /// <summary>
    /// 圣域开启情况.
    /// </summary>
    public enum ERaidersLostArkApplyStatus
    {
        /// <summary>
        /// 未开启 红色.
        /// </summary>
        NoOpen = -1,

        /// <summary>
        /// 开启,没报名 黄色.
        /// </summary>
        NoApply = 0,

        /// <summary>
        /// 报名 黄色.
        /// </summary>
        HasApplied = 1,

        /// <summary>
        /// 开线报名了 显示倒计时 红色.
        /// </summary>
        HasStartedHasApplied = 2,

        /// <summary>
        /// 开线未开启 红色.
        /// </summary>
        HasStartedNoApplied = 3,
        None = NoOpen,
        Apply = HasApplied,
        Open = NoApply,
        Enter = HasStartedHasApplied,
        Close = HasStartedNoApplied,
    }
}
