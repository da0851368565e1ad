namespace RENLABEX.Ui
{
    /// <summary>
    /// Ways to revive after death.
    /// </summary>
    public enum T_ReliveType
    {
        RELIVE_TYPE_HERE = 0,
        RELIVE_TYPE_CURPOS = 1,
        RELIVE_TYPE_NEARBY = 2,
        RELIVE_TYPE_BACKCITY = 3,
        RELIVE_TYPE_BACKHERE = 4,
        RELIVE_TYPE_LEADER = 5,
    }
}
