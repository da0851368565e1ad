namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_UnionIconOpenType as its callers use them.
    /// </summary>
    public enum E_UnionIconOpenType
    {
        Hidden = 0,
    }
}
