namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of LogicOperateActivityRewardType as its callers use them.
    /// </summary>
    public enum LogicOperateActivityRewardType
    {
        kb = 0,
    }
}
