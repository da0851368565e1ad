namespace RENLABEX.Game
{
    /// <summary>
    /// Values of PeriodicityGetType as its callers use them.
    /// </summary>
    public enum PeriodicityGetType
    {
        GiftPack = 0,
    }
}
