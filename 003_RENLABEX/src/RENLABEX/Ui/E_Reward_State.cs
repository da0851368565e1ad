namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_Reward_State as its callers use them.
    /// </summary>
    public enum E_Reward_State
    {
        E_Reward_State_AwardCanGet = 0,
        E_Reward_State_AwardGeted = 1,
        E_Reward_State_Unreached = 2,
    }
}
