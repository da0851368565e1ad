/*
 * Values follow declaration order: None is 0, Level 1, Grade 2.
 */
namespace RENLABEX.Game
{
    public enum AmuletUpdateInfoType
    {
        None,
        Level,
        Grade
    }
}
