namespace RENLABEX.Ui
{
    /// <summary>
    /// The goal list type passed to UiSevenDayTargetPanel: 0 reads the seven-day goal table,
    /// 1 the periodic goals held by the activity logic.
    /// </summary>
    public static class SevenDayTargetType
    {
        public const int PeriodicityTarget = 1;
    }
}
