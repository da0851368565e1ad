namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_STATE as its callers use them.
    /// </summary>
    public enum E_STATE
    {
        YES = 0,
    }
}
