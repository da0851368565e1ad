/*
 * Three values, 0 to 2; Init and UnFinish equal None, and canTake and hasTake alias CanGet and
 * AlreadyGet.
 */
namespace RENLABEX.Game
{
    public enum AmuletTaskState
    { 
        None,
        CanGet,
        AlreadyGet,
        Init = None,
        UnFinish = None,
        canTake = CanGet,
        hasTake = AlreadyGet,
    }
}
