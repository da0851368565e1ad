namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_BATTLE_SHOP_CONFIG_TYPE as its callers use them.
    /// </summary>
    public enum E_BATTLE_SHOP_CONFIG_TYPE
    {
        E_INDEX_ITEM_ID = 0,
        E_INDEX_TITLE_NAME = 1,
    }
}
