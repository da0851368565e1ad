namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EAntiqueRedPointIndex as its callers use them.
    /// </summary>
    public enum EAntiqueRedPointIndex
    {
        REDINDEX_Package = 0,
    }
}
