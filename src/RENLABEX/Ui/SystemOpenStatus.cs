namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of SystemOpenStatus as its callers use them: 742's levelEnough, which the dragon team's logic takes as open
    /// at 1 (CLogicDragonTeamManager.OpenDragonTeamDownMsg).
    /// </summary>
    public enum SystemOpenStatus
    {
        eRolelevelOpen = 1,
    }
}
