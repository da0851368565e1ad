namespace RENLABEX.Game
{
    /// <summary>
    /// Values of E_LadderType as its callers use them.
    /// </summary>
    public enum E_LadderType
    {
        PVE = 0,
    }
}
