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
        NoReceive = 3,
        ERewardState_AlreadyAward = 4,
        ERewardState_UnCanAward = 5,
        EDRS_CAN_GET = 6,
    }
}
