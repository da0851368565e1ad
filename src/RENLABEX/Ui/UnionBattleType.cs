namespace RENLABEX.Ui
{
    /// <summary>
    /// State of a union in the union battle.
    /// </summary>
    public enum UnionBattleType
    {
        None = 0,
        Normal = 1,
        Protected = 2,
        Upgrade = 3,
        Rank = 4,
    }
}
