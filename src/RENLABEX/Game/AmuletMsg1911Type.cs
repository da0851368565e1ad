/*
 * Values follow declaration order: None is 0, Strengthen 1, Upgrade 2.
 */
namespace RENLABEX.Game
{
    public enum AmuletMsg1911Type
    {
        None,
        Strengthen,
        Upgrade,
    }
}
