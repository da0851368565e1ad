namespace RENLABEX.Game
{
    /// <summary>
    /// Values of TIMER_ID as its callers use them.
    /// </summary>
    public enum TIMER_ID
    {
        STIFF_UPDATE = 0,
    }
}
