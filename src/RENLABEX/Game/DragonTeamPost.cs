namespace RENLABEX.Game
{
    /// <summary>
    /// 龙图战队职位.
    /// </summary>
    public enum DragonTeamPost
    {
        /// <summary>
        /// Zero means no post; TeamHead and TeamMember start at 1.
        /// </summary>
        None = 0,

        /// <summary>
        /// 队长.
        /// </summary>
        TeamHead = 1,

        /// <summary>
        /// 队员.
        /// </summary>
        TeamMember = 2
    }
}
