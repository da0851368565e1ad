namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_StrengthenUiData as its callers use them.
    /// </summary>
    public enum E_StrengthenUiData
    {
        ECompSlot = 0,
        EPropAward = 1,
        ESkillAward = 2,
        EItemConsume = 3,
    }
}
