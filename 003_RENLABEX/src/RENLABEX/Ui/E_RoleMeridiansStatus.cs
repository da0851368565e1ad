namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_RoleMeridiansStatus as its callers use them.
    /// </summary>
    public enum E_RoleMeridiansStatus
    {
        Complete = 0,
        Finish = 1,
    }
}
