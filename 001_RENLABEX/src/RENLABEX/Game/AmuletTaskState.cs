namespace RENLABEX.Game
{
    /// <summary>
    /// Implicit numbering from 0, so a default value reads as None.
    /// </summary>
    public enum AmuletTaskState
    { 
        None,
        CanGet,
        AlreadyGet,
        Init = 3,
        UnFinish = 4,
        canTake = 5,
        hasTake = 6,
    }
}
