namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ItemClass as its callers use them: an item's itembase type (EItemType).
    /// </summary>
    public enum ItemClass
    {
        EQUIP = (int)global::EItemType.E_Equip,
        ANTIQUE = (int)global::EItemType.E_Antique,
    }
}
