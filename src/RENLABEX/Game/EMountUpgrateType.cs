/*
 * Distinct values are 0 to 4, 8 and 9; Inter and eMountUpgrateType_Orders alias Orders, and
 * eMountUpgrateType_Upgrade aliases RisingStar.
 */
namespace RENLABEX.Game
{
    public enum EMountUpgrateType
    {
        None = 0,
        RisingStar = 1,
        Orders = 2,
        UpgrateExp = 3,
        Undefine = 4,
        Inter = Orders,
        eMountUpgrateType_Orders = Orders,
        eMountUpgrateType_Upgrade = RisingStar,
        eMountUpgrateType_Refit = 8,
        Grate = 9,
    }
}
