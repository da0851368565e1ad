namespace RENLABEX.Game
{
    /// <summary>
    /// Values of MainFunctionsId as its callers use them.
    /// </summary>
    public enum MainFunctionsId
    {
        LuckDraw = 79000140,
    }
}
