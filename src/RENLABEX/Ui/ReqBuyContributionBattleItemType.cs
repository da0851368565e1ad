namespace RENLABEX.Ui
{
    /// <summary>
    /// Request kinds of the contribution battle shop, as its answer (2254) reads them: 1 opens the shop, 2 buys.
    /// </summary>
    public enum ReqBuyContributionBattleItemType
    {
        OPEN_PLAYFUCTION_PAGE = 1,
        BUY_CHOOSE_ITEM_WITH_CONTRIBUTION = 2,
    }
}
