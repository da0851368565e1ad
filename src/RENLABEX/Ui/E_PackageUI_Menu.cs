namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_PackageUI_Menu as its callers use them.
    /// </summary>
    public enum E_PackageUI_Menu
    {
        OtherPanel = 0,
    }
}
