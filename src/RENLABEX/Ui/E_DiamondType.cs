namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_DiamondType as its callers use them: the item ids of the two currencies whose lack opens the
    /// exchange (silver) or the recharge (gold), as the first commit's other cost logics name them.
    /// </summary>
    public enum E_DiamondType
    {
        Gold = 50000001,
        LuckyPointLimited = 50000002,
    }
}
