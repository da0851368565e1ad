namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of AntiqueAppraisalState as its callers use them.
    /// </summary>
    public enum AntiqueAppraisalState
    {
        Complate = 0,
        NotCheckup = 1,
    }
}
