namespace RENLABEX.Game
{
    /// <summary>
    /// Values of SkillArmLightStarType as its callers use them.
    /// </summary>
    public enum SkillArmLightStarType
    {
        SINGLE_NORMAL = 0,
        SINGLE_MONTH_CARD = 1,
        SINGLE_FREE = 2,
        TEN_NORMAL = 3,
        TEN_MONTH_CARD = 4,
    }
}
