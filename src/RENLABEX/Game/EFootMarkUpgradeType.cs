/*
 * Upgrade kinds 1 to 7 follow None at 0, each distinct, with no aliases.
 */
namespace RENLABEX.Game
{
    public enum EFootMarkUpgradeType
    {
        None=0,
        RisingStar = 1,
        Orders = 2,
        UpgradeExp = 3,
        FootMarkUpgrate = 4,
        FootMarkOrders = 5,
        FootSocialClassUp = 6,
        OrdersJinjie = 7,
    }
}
