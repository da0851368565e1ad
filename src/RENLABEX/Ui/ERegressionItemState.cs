namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ERegressionItemState as its callers use them.
    /// </summary>
    public enum ERegressionItemState
    {
        eGeted = 0,
        eCanGet = 1,
        eNoGeted = 2,
    }
}
