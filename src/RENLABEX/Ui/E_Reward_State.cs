namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_Reward_State as the ladder's grade rewards hold them (LanderTeamRewardInfo.nRewardState): a take sets 1
    /// (UpdateTeamAward), and the red point lights for 2, a reward to take (IsGetAward); 0 is not reached.
    /// </summary>
    public enum E_Reward_State
    {
        E_Reward_State_AwardCanGet = 2,
        E_Reward_State_AwardGeted = 1,
        E_Reward_State_Unreached = 0,
    }
}
