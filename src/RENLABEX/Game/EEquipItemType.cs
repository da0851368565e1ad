/*
 * Three item kinds, 1 to 3, with None at 0 as the default.
 */
namespace RENLABEX.Game
{
    public enum EEquipItemType
    {
        None = 0,
        Weapon = 1,
        Armor = 2,
        Ornament = 3
    }
}
