namespace RENLABEX.Ui
{
    /// <summary>
    /// Layout numbers of the skill window.
    /// </summary>
    public static class CGuildSkillWindow
    {
        /// <summary>
        /// Job skills a career starts with: CSkillInfo loads at most six professional skills from
        /// RoleBase. A list longer than this holds a skill learned later, which the skill window
        /// shows first.
        /// </summary>
        public const int skillLisCount = 6;
    }
}
