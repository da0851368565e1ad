namespace RENLABEX.Game
{
    /// <summary>
    /// Values of ChargeIDEnum as its callers use them.
    /// </summary>
    public enum ChargeIDEnum
    {
        DAILY_TIME_LIMITED = 0,
    }
}
