namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_VLineStates as its callers use them: a line's state (1317, 1318), which the small map reads 1 to 3.
    /// </summary>
    public enum E_VLineStates
    {
        E_VLineStates_Free = 1,
        E_VLineStates_Busy = 2,
        E_VLineStates_Full = 3,
    }
}
