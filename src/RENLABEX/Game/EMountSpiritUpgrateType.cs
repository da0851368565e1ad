/*
 * Distinct values are 0 to 4, 7 and 8; Order and Star alias Orders and RisingStar.
 */
namespace RENLABEX.Game
{
    public enum EMountSpiritUpgrateType
    {
        None = 0,
        RisingStar = 1,
        Orders = 2,
        UpgrateExp = 3,
        Undefine = 4,
        Order = Orders,
        Star = RisingStar,
        Refit = 7,
        EMountSpiritUpgrateTypeSpirit = 8,
    }
}
