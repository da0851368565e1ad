/*
 * Two states: GreadeFootMark is 0, the default, and GetTheFootMark is 1.
 */
namespace RENLABEX.Game
{
    public enum EFootMarkStatusType
    {
        GreadeFootMark = 0,
        GetTheFootMark = 1
    }
}
