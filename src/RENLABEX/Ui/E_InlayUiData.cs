namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_InlayUiData as its callers use them.
    /// </summary>
    public enum E_InlayUiData
    {
        EHole = 0,
        EPropAward = 1,
        ESkillTitle = 2,
        ESkillIcon = 3,
        EItemConsume = 4,
        ESelectList = 5,
        ESelectListPanel = 6,
    }
}
