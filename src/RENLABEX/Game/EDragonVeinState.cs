namespace RENLABEX.Game
{
    /// <summary>
    /// None 0 and Close 1 are both "not started"; Close still allows bidding for the right to
    /// occupy.
    /// </summary>
    public enum EDragonVeinState
    {
        /// <summary>
        /// 未开启.
        /// </summary>
        None = 0,

        /// <summary>
        /// 没有开启,但是打开龙脉战场将拥有拍卖占领权力.
        /// </summary>
        Close = 1,

        /// <summary>
        /// 已经开始了
        /// </summary>
        Open = 2,
    }
}
