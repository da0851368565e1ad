namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_TeamRecruitFlag as its callers use them.
    /// </summary>
    public enum E_TeamRecruitFlag
    {
        GROUP_RECRUIT_AGREE = 0,
        GROUP_INVITE_AGREE = 1,
    }
}
