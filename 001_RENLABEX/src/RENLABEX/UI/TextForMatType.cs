namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of TextForMatType as its callers use them.
    /// </summary>
    public enum TextForMatType
    {
        ItemTxt_Antique_Sell_AllFake = 0,
        ItemTxt_Antique_Sell_HaveFake = 1,
        ItemTxt_Antique_Sell_IsIdentification = 2,
        GenerlTxt_YES = 3,
    }
}
