namespace RENLABEX.Ui
{
    /// <summary>
    /// Ways an antique is sold.
    /// </summary>
    public enum SellType
    {
        ManualSell = 0,
        Phone = 1,
        Express = 2,
    }
}
