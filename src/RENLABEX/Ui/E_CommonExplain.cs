namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_CommonExplain as its callers use them.
    /// </summary>
    public enum E_CommonExplain
    {
        Dispatch = 0,
    }
}
