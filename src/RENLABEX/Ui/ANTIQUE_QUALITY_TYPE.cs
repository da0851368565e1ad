namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ANTIQUE_QUALITY_TYPE as its callers use them.
    /// </summary>
    public enum ANTIQUE_QUALITY_TYPE
    {
        REAL = 0,
    }
}
