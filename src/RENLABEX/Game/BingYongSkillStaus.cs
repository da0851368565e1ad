/*
 * Two states: UnUse is 0, the default, and Use is 1.
 */
namespace RENLABEX.Game
{
    public enum BingYongSkillStaus
    {
        UnUse = 0,
        Use = 1
    }
}
