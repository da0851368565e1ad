namespace RENLABEX.Game
{
    /// <summary>
    /// Selects the team field being updated; 0 updates nothing.
    /// </summary>
    public enum EUpdateDragonTeamInfoType
    {
        /// <summary>
        /// No field.
        /// </summary>
        None = 0,

        /// <summary>
        /// 队名.
        /// </summary>
        TeamName = 1,

        /// <summary>
        /// 队宣言.
        /// </summary>
        TeamManifesto = 2,

        /// <summary>
        /// 队徽 
        /// </summary>
        TeamIcon = 3,

        /// <summary>
        /// 战队还是帮派可见.
        /// </summary>
        ShowTeam = 4,
        BShowTeam = ShowTeam,
        Icon = TeamIcon,
        Details = TeamManifesto,
        Name = TeamName,
        Emblems = 9,
        GroupHookupAndIcon = TeamIcon,
        Leader = 11,
    }
}
