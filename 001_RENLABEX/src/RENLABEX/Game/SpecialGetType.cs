namespace RENLABEX.Game
{
    /// <summary>
    /// Values of SpecialGetType as its callers use them.
    /// </summary>
    public enum SpecialGetType
    {
        Mission = 0,
        GiftPack = 1,
    }
}
