/*
 * Declares an empty internal class that has no members or behavior.
 */
namespace RENLABEX.AI
{
    internal class AI
    {
    }
}
