namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EItemBaseType as its callers use them: an item's itembase type (EItemType).
    /// </summary>
    public enum EItemBaseType
    {
        EIT_FiveElementsGem = (int)global::EItemType.E_FiveElementGem,
    }
}
