namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_TYPE as its callers use them: an item's itembase type (EItemType).
    /// </summary>
    public enum E_TYPE
    {
        E_TYPE_OPENLUCKYBBAG = (int)global::EItemType.E_LuckyBag,
    }
}
