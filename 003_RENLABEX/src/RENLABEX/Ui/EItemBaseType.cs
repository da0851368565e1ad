namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EItemBaseType as its callers use them.
    /// </summary>
    public enum EItemBaseType
    {
        EIT_FiveElementsGem = 0,
    }
}
