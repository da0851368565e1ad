namespace RENLABEX.Game
{
    /// <summary>
    /// Values of SkillArmLightStarType as its callers use them: the type of a light-up (1796) that 1797 gives back, which
    /// the pay window sends as EResonanceType (one tray, or every tray left).
    /// </summary>
    public enum SkillArmLightStarType
    {
        SINGLE_NORMAL = (int)RENLABEX.Ui.EResonanceType.EK_RESONANCE_TYPE_ONCE,
        SINGLE_MONTH_CARD = 2,
        SINGLE_FREE = 3,
        TEN_NORMAL = (int)RENLABEX.Ui.EResonanceType.EK_RESONANCE_TYPE_TOTAL,
        TEN_MONTH_CARD = 4,
    }
}
