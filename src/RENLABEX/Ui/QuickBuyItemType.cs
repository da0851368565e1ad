namespace RENLABEX.Ui
{
    /// <summary>
    /// Shop a quick-buy entry is bought from; each shop pays with its own currency.
    /// </summary>
    public enum QuickBuyItemType
    {
        None = 0,
        Mall = 1,
        SilverShop = 2,
        GoldShop = 3,
        HonorShop = 4,
        ReputationShop = 5,
        ExploitShop = 6,
        ContributionShop = 7,
        LuckWheelShop = 8,
    }
}
