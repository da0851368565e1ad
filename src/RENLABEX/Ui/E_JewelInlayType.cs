namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_JewelInlayType as its callers use them.
    /// </summary>
    public enum E_JewelInlayType
    {
        InlayPanel = 0,
    }
}
