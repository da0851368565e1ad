namespace RENLABEX.Ui
{
    /// <summary>
    /// Text ids (TxtData keys) of the foot-mark upgrade notices and its pay-in-GuYu question; each
    /// value is the text id. They are the ids the mount spirit upgrade window shows at the same
    /// points: full level, generic shortage notice, and the currency confirmation box.
    /// </summary>
    public enum ErrorCode
    {
        ok = 90090046,
        cancel = 90090047,
        Error_Start = 90090148,
        Error_ALLSATR = 90092164,
        Tips_title = 90096489,
        GoldConsumeUsingGuyu = 90160523,
    }
}
