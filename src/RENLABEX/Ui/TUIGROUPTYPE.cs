namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of TUIGROUPTYPE as its callers use them.
    /// </summary>
    public enum TUIGROUPTYPE
    {
        TUIGROUPTYPE_NPCTASK = 0,
    }
}
