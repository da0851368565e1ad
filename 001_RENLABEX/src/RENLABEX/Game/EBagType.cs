namespace RENLABEX.Game
{
    /// <summary>
    /// Values of EBagType as its callers use them.
    /// </summary>
    public enum EBagType
    {
        Weapons = 0,
        SpiritStoneEquip = 1,
        MedalBag = 2,
    }
}
