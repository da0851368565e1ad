namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_CommodityType as its callers use them.
    /// </summary>
    public enum E_CommodityType
    {
        MINT = 0,
    }
}
