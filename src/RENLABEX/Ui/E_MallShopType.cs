namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_MallShopType as its callers use them.
    /// </summary>
    public enum E_MallShopType
    {
        EMST_License = 0,
    }
}
