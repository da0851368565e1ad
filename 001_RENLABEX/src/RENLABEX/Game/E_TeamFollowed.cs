namespace RENLABEX.Game
{
    /// <summary>
    /// Values of E_TeamFollowed as its callers use them.
    /// </summary>
    public enum E_TeamFollowed
    {
        E_NoFollowed = 0,
    }
}
