namespace RENLABEX.Game
{
    /// <summary>
    /// Values of RewardState as its callers use them.
    /// </summary>
    public enum RewardState
    {
        UnLocked = 0,
    }
}
