namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ITEM_ANTIQUE_STATE as its callers use them.
    /// </summary>
    public enum ITEM_ANTIQUE_STATE
    {
        OUTPUT_RESULT = 0,
    }
}
