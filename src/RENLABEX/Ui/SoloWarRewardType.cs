namespace RENLABEX.Ui
{
    /// <summary>
    /// Reward pages of the solo war.
    /// </summary>
    public enum SoloWarRewardType
    {
        Battle = 0,
        Season = 1,
        Rank = 2,
    }
}
