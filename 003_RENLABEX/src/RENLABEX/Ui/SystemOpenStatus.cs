namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of SystemOpenStatus as its callers use them.
    /// </summary>
    public enum SystemOpenStatus
    {
        eRolelevelOpen = 0,
    }
}
