namespace RENLABEX.Game
{
    /// <summary>
    /// Creation steps run in order from 1 to 4; 0 means not started.
    /// </summary>
    public enum ESwornCreateType
    {
        /// <summary>
        /// No step in progress.
        /// </summary>
        None = 0,

        /// <summary>
        /// 申请结拜.
        /// </summary>
        Aplly = 1,

        /// <summary>
        /// 编排次序.
        /// </summary>
        Sort = 2,

        /// <summary>
        /// 设置称号.
        /// </summary>
        SetTitle = 3,

        /// <summary>
        /// 结拜完成.
        /// </summary>
        SwornFinsh = 4,
        Apply = Aplly,
        EnsureSort = Sort,
        SetCustomtizedTitle = SetTitle,
    }
}
