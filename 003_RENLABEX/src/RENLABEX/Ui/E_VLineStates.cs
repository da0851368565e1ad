namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_VLineStates as its callers use them.
    /// </summary>
    public enum E_VLineStates
    {
        E_VLineStates_Free = 0,
        E_VLineStates_Busy = 1,
        E_VLineStates_Full = 2,
    }
}
