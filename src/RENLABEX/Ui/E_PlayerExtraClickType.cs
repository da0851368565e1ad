namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_PlayerExtraClickType as its callers use them.
    /// </summary>
    public enum E_PlayerExtraClickType
    {
        ShopSuperMarket = 0,
    }
}
