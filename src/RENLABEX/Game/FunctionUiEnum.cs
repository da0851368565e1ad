namespace RENLABEX.Game
{
    /// <summary>
    /// Values of FunctionUiEnum as its callers use them: the function ids (construction's rows) that
    /// CMoudlePlay.CheckUiOpenState(int) is given for the welfare window's tabs.
    /// </summary>
    public enum FunctionUiEnum
    {
        welfare_onlineGift = PublicConst.const_OnLineGiftFuncId,
        welfare_eightDay = PublicConst.const_EightDayGiftFuncId,
        welfare_ActiveBuyBack = PublicConst.const_BuyBackInfo,
        recharge_monthcard = 79000121,
        recharge_growFund = 79000133,
        recharge_daily = 79000134,
    }
}
