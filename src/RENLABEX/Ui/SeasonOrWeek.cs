namespace RENLABEX.Ui
{
    /// <summary>
    /// Which ladder reward list is shown: the season one or the weekly one.
    /// </summary>
    public enum SeasonOrWeek
    {
        None = 0,
        eSeason = 1,
        eWeek = 2,
        Winnings = 3,
    }
}
