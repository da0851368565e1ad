namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ShowNoticeType as its callers use them.
    /// </summary>
    public enum ShowNoticeType
    {
        ChatInfo = 0,
    }
}
