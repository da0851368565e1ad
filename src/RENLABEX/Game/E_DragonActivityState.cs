namespace RENLABEX.Game
{
    /// <summary>
    /// Values of E_DragonActivityState as its callers use them: the chase's prize row shows 0 not reached, 1 to take, 2 taken.
    /// </summary>
    public enum E_DragonActivityState
    {
        EDAS_DoNotReceiveAward = 0,
        EDAS_CanReceiveAward = 1,
        EDAS_HaveReceiveAward = 2,
    }
}
