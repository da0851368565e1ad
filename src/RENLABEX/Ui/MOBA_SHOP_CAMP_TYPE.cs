namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of MOBA_SHOP_CAMP_TYPE as its callers use them.
    /// </summary>
    public enum MOBA_SHOP_CAMP_TYPE
    {
        MOBA_SHOP_CAMP_RED = 0,
        MOBA_SHOP_CAMP_BLUE = 1,
    }
}
