namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ERanewardState as its callers use them.
    /// </summary>
    public enum ERanewardState
    {
        eTIS_Obtainable = 0,
        eTIS_Unfinished = 1,
        eTIS_Obtained = 2,
    }
}
