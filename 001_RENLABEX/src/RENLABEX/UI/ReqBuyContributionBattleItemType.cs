namespace RENLABEX.Ui
{
    /// <summary>
    /// Request kinds of the contribution battle shop.
    /// </summary>
    public enum ReqBuyContributionBattleItemType
    {
        BUY_CHOOSE_ITEM_WITH_CONTRIBUTION = 1,
        OPEN_PLAYFUCTION_PAGE = 2,
    }
}
