namespace RENLABEX.Game
{
    /// <summary>
    /// Values of MessageUseItemResult as its callers use them: 143's result, which the trades' experience books take as used at 1
    /// (UISecondJobLogic.UseExperienceBooksResult).
    /// </summary>
    public enum MessageUseItemResult
    {
        SUCCESS = 1,
        FAILED = 0,
    }
}
