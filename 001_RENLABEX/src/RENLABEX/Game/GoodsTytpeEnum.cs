namespace RENLABEX.Game
{
    /// <summary>
    /// Values of GoodsTytpeEnum as its callers use them.
    /// </summary>
    public enum GoodsTytpeEnum
    {
        MonthCard = 0,
    }
}
