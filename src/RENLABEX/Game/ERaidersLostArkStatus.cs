namespace RENLABEX.Game
{
    /// <summary>
    /// 圣域状态.
    /// </summary>
    public enum ERaidersLostArkStatus
    {
        /// <summary>
        /// Zero means not open; the stages from 1 to 3 run in order.
        /// </summary>
        NotOpen = 0,

        /// <summary>
        /// 准备.
        /// </summary>
        Ready = 1,

        /// <summary>
        /// 战斗.
        /// </summary>
        Battle = 2,

        /// <summary>
        /// 结果.
        /// </summary>
        Result = 3
    }
}
