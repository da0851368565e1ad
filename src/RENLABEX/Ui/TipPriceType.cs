namespace RENLABEX.Ui
{
    /// <summary>
    /// Currency a pricing tip asks for.
    /// </summary>
    public enum TipPriceType
    {
        None = 0,
        Gold = 1,
        UnionTicket = 2,
    }
}
