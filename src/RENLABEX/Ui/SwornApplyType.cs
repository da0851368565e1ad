namespace RENLABEX.Ui
{
    /// <summary>
    /// Kind of a sworn-brotherhood request.
    /// </summary>
    public enum SwornApplyType
    {
        Invite = 0,
        Apply = 1,
        ReceivedApply = Apply,
    }
}
