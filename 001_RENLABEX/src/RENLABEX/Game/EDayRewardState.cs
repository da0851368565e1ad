namespace RENLABEX.Game
{
    /// <summary>
    /// None is -1, so zero maps to HasAward; CanReceive 1 and AlreadyReceived 2 follow implicitly.
    /// </summary>
    public enum EDayRewardState
    {
        None = -1,
        HasAward = 0,
        CanReceive,
        AlreadyReceived,
    }
}
