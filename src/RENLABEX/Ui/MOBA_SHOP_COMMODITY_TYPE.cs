namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of MOBA_SHOP_COMMODITY_TYPE as its callers use them.
    /// </summary>
    public enum MOBA_SHOP_COMMODITY_TYPE
    {
        MOBA_SHOP_BUFF = 0,
    }
}
