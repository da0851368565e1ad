namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_SoulLevelType as its callers use them.
    /// </summary>
    public enum E_SoulLevelType
    {
        None = 0,
    }
}
