namespace RENLABEX.Ui
{
    /// <summary>
    /// State of a pet dispatch task.
    /// </summary>
    public enum DispatchStatus
    {
        StatusCanDispatch = 0,
        DS_ACCEPT_BASE = 1,
        DS_ACCEPT_HARD = 2,
        DS_ACCEPT_ALL = 3,
        DS_DISPATCHING = 4,
        AWARDS_AVAILABLE = 5,
        RECEIVED = 6,
        DS_FAIL = 7,
    }
}
