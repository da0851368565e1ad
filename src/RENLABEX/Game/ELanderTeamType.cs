namespace RENLABEX.Game
{
    /// <summary>
    /// Single is 0, so a default value means solo queue, not None.
    /// </summary>
    public enum ELanderTeamType
    {
        /// <summary>
        /// 单排.
        /// </summary>
        Single = 0,

        /// <summary>
        /// 组队排.
        /// </summary>
        Team = 1,

        /// <summary>
        /// None sits at 2, after the real modes, so Single remains the zero value.
        /// </summary>
        None = 2,
        Recently = 3,
    }
}
