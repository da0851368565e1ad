namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_DragonVeinStageType as its callers use them.
    /// </summary>
    public enum E_DragonVeinStageType
    {
        STAGE_BATTLE_EXTRA2 = 0,
    }
}
