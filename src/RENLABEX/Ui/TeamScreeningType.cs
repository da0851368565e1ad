namespace RENLABEX.Ui
{
    /// <summary>
    /// Filter of the team list.
    /// </summary>
    public enum TeamScreeningType
    {
        None = 0,
        FriendsTeam = 1,
        NoType = 2,
    }
}
