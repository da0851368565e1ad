namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EGiftTipsType as its callers use them.
    /// </summary>
    public enum EGiftTipsType
    {
        EGiftTips_Direct = 0,
    }
}
