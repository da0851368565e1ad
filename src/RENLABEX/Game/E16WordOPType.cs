/*
 * Five distinct codes, 1 to 5; no member is 0, which is the type's default.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// 阶位操作类型.
    /// </summary>
    public enum E16WordOPType
    {
        RisingStar = 1,
        Advance = 2,
        Upgrade = 3,
        lookstar_advance = 4,
        lookstar_levelup = 5,
    }
}
