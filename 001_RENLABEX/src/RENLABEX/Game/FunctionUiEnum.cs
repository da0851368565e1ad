namespace RENLABEX.Game
{
    /// <summary>
    /// Values of FunctionUiEnum as its callers use them.
    /// </summary>
    public enum FunctionUiEnum
    {
        welfare_onlineGift = 0,
        welfare_eightDay = 1,
        welfare_ActiveBuyBack = 2,
        recharge_monthcard = 3,
        recharge_growFund = 4,
        recharge_daily = 5,
    }
}
