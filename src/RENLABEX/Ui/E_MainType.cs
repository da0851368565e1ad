namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_MainType as its callers use them: an item's itembase type (EItemType).
    /// </summary>
    public enum E_MainType
    {
        Equipment = (int)global::EItemType.E_Equip,
    }
}
