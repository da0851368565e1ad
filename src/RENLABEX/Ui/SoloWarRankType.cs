namespace RENLABEX.Ui
{
    /// <summary>
    /// Solo war rank tiers, lowest first.
    /// </summary>
    public enum SoloWarRankType
    {
        None = 0,
        SoloWarRank_Valour = 1,
        SoloWarRank_Wind = 2,
        SoloWarRank_Tyrant = 3,
        SoloWarRank_Legend = 4,
        SoloWarRank_Cacumen = 5,
        Tier = 6,
    }
}
