namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_RoleMeridiansStatus as its callers use them: the meridian status of the server's 1981/1982, as
    /// CLogicRoleChangeCareer reads it (2 a grade's meridians all opened, 3 every grade's).
    /// </summary>
    public enum E_RoleMeridiansStatus
    {
        Complete = 3,
        Finish = 2,
    }
}
