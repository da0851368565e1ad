namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ENoticeShowType as its callers use them.
    /// </summary>
    public enum ENoticeShowType
    {
        TOP_TIPS = 0,
    }
}
