namespace RENLABEX.Game
{
    /// <summary>
    /// Values of TargetState as its callers use them: the goal and gift panels show -1 not open, 0 open (a gift to buy), 1
    /// to take, 2 taken.
    /// </summary>
    public enum TargetState
    {
        STATE_DISABLE = -1,
        STATE_ENABLE = 0,
        STATE_CAN_GET_AWARD = 1,
        STATE_FINISHED = 2,
    }
}
