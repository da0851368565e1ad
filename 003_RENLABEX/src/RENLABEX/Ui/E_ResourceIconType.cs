namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_ResourceIconType as its callers use them.
    /// </summary>
    public enum E_ResourceIconType
    {
        Coin = 0,
    }
}
