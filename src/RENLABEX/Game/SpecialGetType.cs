namespace RENLABEX.Game
{
    /// <summary>
    /// Values of SpecialGetType as its callers use them: the gift panels take their gift as type 0, a goal's panel its goal as 1.
    /// </summary>
    public enum SpecialGetType
    {
        GiftPack = 0,
        Mission = 1,
    }
}
