namespace RENLABEX.Game
{
    /// <summary>
    /// Values of EBagType as its callers use them: the bag types of the server's bag list (E_BagType; 5 holds the medals, kept apart).
    /// </summary>
    public enum EBagType
    {
        Weapons = (int)E_BagType.Weapons,
        SpiritStoneEquip = (int)E_BagType.SpiritStone,
        MedalBag = 5,
    }
}
