/*
 * Five distinct values, from None at 0 to Weapon at 4, each set explicitly.
 */
namespace RENLABEX.Game
{
    public enum BingYongAniStaus
    {
        None = 0,
        Unawake = 1,
        Awake = 2,
        Stand = 3,
        Weapon = 4,
    }
}
