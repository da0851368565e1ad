namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EmInstanceStateType as its callers use them.
    /// </summary>
    public enum EmInstanceStateType
    {
        emInstanceStateEnd = 0,
    }
}
