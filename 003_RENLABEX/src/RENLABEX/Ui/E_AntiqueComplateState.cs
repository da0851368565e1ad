namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_AntiqueComplateState as its callers use them.
    /// </summary>
    public enum E_AntiqueComplateState
    {
        EACS_UnAuthenticate = 0,
    }
}
