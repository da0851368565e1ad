namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_ItemIdType as its callers use them.
    /// </summary>
    public enum E_ItemIdType
    {
        BindCoinItemId = 0,
        ExpItemId = 1,
        GirlsExp = 2,
        ExpColonel = 3,
    }
}
