namespace RENLABEX.Ui
{
    /// <summary>
    /// State of a pet dispatch task. The data logic and the designer name three of them otherwise: a task that
    /// can be dispatched, one counting down and one whose rewards can be taken.
    /// </summary>
    public enum DispatchStatus
    {
        StatusCanDispatch = 0,
        DS_ACCEPT_BASE = StatusCanDispatch,
        DS_ACCEPT_HARD = 2,
        DS_ACCEPT_ALL = 3,
        DS_DISPATCHING = 4,
        AWARDS_AVAILABLE = DS_ACCEPT_HARD,
        RECEIVED = DS_DISPATCHING,
        DS_FAIL = 7,
    }
}
