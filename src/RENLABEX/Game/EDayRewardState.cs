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
        NoReceive = HasAward,
        // The reward views' names of the declared states (the samsara window's day and first rewards).
        ERewardState_AlreadyAward = AlreadyReceived,
        ERewardState_UnCanAward = CanReceive,
        EDRS_CAN_GET = CanReceive,
    }
}
