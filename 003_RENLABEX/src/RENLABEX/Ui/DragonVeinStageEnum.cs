namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of DragonVeinStageEnum as its callers use them.
    /// </summary>
    public enum DragonVeinStageEnum
    {
        DragonStart = 0,
    }
}
