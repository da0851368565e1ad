namespace RENLABEX.Game
{
    /// <summary>
    /// Only Union is defined, at 6, the same number E_Activity_Condition.Union uses.
    /// </summary>
    public enum ActiveType
    {
        /// <summary>
        /// 帮派
        /// </summary>
        Union = 6
    }
}
