namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_BingYongStatus as its callers use them.
    /// </summary>
    public enum E_BingYongStatus
    {
        Status_BingYongLocked = 0,
    }
}
