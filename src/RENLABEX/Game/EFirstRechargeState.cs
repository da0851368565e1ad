/*
 * None is -1, so a default zero value reads as NoRecharge.
 */
namespace RENLABEX.Game
{
    public enum EFirstRechargeState
    {
        None = -1,
        NoRecharge = 0,
        RechargedNoReward = 1,
        GotReward = 2,
    }
}
