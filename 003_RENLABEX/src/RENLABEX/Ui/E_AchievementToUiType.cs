namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_AchievementToUiType as its callers use them.
    /// </summary>
    public enum E_AchievementToUiType
    {
        E_To_Ui_Empty = 0,
    }
}
