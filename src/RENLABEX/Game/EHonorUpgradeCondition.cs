namespace RENLABEX.Game
{
    /// <summary>
    /// Zero allows both checks to be skipped; nonzero names which one is enforced.
    /// </summary>
    public enum EHonorUpgradeCondition
    {
        /// <summary>
        /// 两块都能跳过.
        /// </summary>
        None = 0,

        /// <summary>
        /// gs.
        /// </summary>
        Gs = 1,

        /// <summary>
        /// 风水等级不能跳过.
        /// </summary>
        Fengshui = 2,
        COMPLETE_ACHIEVEMENT = 3,
        COMPLETE_TARGET = 4,
        RoleSkillLvUp = 5,
    }
}
