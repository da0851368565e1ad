namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ERoleReliveType as its callers use them.
    /// </summary>
    public enum ERoleReliveType
    {
        RELIVE_BY_BTL = 0,
    }
}
