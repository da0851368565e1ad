namespace RENLABEX.Game
{
    /// <summary>
    /// Values of GoodsTytpeEnum as its callers use them: an item's itembase type (EItemType).
    /// </summary>
    public enum GoodsTytpeEnum
    {
        MonthCard = (int)global::EItemType.E_ACTIVIEMONTHCARD,
    }
}
