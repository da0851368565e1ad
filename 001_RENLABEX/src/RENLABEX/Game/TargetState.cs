namespace RENLABEX.Game
{
    /// <summary>
    /// Values of TargetState as its callers use them.
    /// </summary>
    public enum TargetState
    {
        STATE_CAN_GET_AWARD = 0,
        STATE_ENABLE = 1,
        STATE_DISABLE = 2,
        STATE_FINISHED = 3,
    }
}
