/*
 * Declares only None, at 0, which is also the default of any field of this type.
 */
namespace RENLABEX.Game
{
    public enum AmuletType
    {
        None = 0,
    }
}
