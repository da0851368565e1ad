namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of BigMemberType as its callers use them.
    /// </summary>
    public enum BigMemberType
    {
        Basic = 0,
        Detail = 1,
    }
}
