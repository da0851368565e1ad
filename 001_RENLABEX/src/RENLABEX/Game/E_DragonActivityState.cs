namespace RENLABEX.Game
{
    /// <summary>
    /// Values of E_DragonActivityState as its callers use them.
    /// </summary>
    public enum E_DragonActivityState
    {
        EDAS_CanReceiveAward = 0,
        EDAS_HaveReceiveAward = 1,
        EDAS_DoNotReceiveAward = 2,
    }
}
