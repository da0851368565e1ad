namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_DiamondType as its callers use them.
    /// </summary>
    public enum E_DiamondType
    {
        Gold = 0,
        LuckyPointLimited = 1,
    }
}
