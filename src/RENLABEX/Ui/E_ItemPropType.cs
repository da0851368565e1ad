namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_ItemPropType as its callers use them.
    /// </summary>
    public enum E_ItemPropType
    {
        Coin = 0,
    }
}
