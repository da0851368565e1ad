namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_AntiqueComplateState as its callers use them: an antique's nComplateState, read as AntiqueAppraisalState.
    /// </summary>
    public enum E_AntiqueComplateState
    {
        EACS_UnAuthenticate = AntiqueAppraisalState.NotCheckup,
    }
}
