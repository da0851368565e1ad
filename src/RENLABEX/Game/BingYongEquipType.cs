/*
 * Six slots numbered 1 to 6 follow None at 0, all distinct.
 */
namespace RENLABEX.Game
{
    public enum BingYongEquipType
    {
        None = 0,
        Head = 1,
        Armor = 2,
        Shoulder = 3,
        weapon = 4,
        trousers = 5,
        shoes = 6
    }
}
