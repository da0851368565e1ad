namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_RechargeTabType as its callers use them.
    /// </summary>
    public enum E_RechargeTabType
    {
        Recharge = 1,
    }
}
