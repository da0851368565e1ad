namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of SuperTombBuyType as its callers use them.
    /// </summary>
    public enum SuperTombBuyType
    {
        Master = 0,
    }
}
