namespace RENLABEX.Game
{
    /// <summary>
    /// Values of MessageUseItemResult as its callers use them.
    /// </summary>
    public enum MessageUseItemResult
    {
        SUCCESS = 0,
        FAILED = 1,
    }
}
