namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_MainType as its callers use them.
    /// </summary>
    public enum E_MainType
    {
        Equipment = 0,
    }
}
