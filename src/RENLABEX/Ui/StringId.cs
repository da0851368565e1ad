namespace RENLABEX.Ui
{
    /// <summary>
    /// Text ids (TxtData keys) used by the mount spirit windows; each value is the id itself.
    /// </summary>
    public enum StringId
    {
        StringId_90090046 = 90090046,
        StringId_90090047 = 90090047,
        StringId_90092164 = 90092164,
        StringId_90096489 = 90096489,
        StringId_90099205 = 90099205,
        StringId_90160523 = 90160523,
        StringId_90162734 = 90162734,
    }
}
