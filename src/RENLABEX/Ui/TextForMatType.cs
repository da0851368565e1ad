namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of TextForMatType as its callers use them: the txtdata ids of the texts they show.
    /// </summary>
    public enum TextForMatType
    {
        ItemTxt_Antique_Sell_AllFake = 90928030,
        ItemTxt_Antique_Sell_HaveFake = 90928031,
        ItemTxt_Antique_Sell_IsIdentification = 90928032,
        GenerlTxt_YES = 90928033,
    }
}
