/*
 * First to tenth hold 1 to 10 and None holds 0, so each tier's value is its ordinal.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// 兵勇装备的类型.
    /// </summary>
    public enum BingYongEquipQuality
    {
        None = 0,
        First = 1,
        Second = 2,
        Third = 3,
        fourth = 4,
        fifth = 5,
        sixth = 6,
        seventh = 7,
        eighth = 8,
        ninth = 9,
        tenth = 10
    }
}
