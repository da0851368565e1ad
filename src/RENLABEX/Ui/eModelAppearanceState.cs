namespace RENLABEX.Ui
{
    /// <summary>
    /// Ownership state of an appearance item.
    /// </summary>
    public enum eModelAppearanceState
    {
        NonActivated = 0,
        eActive = Enabled,
        Enabled = 2,
        Forever = 3,
        TimeLimit = 4,
        TimeLimitEnd = 5,
        OutTime = 6,
    }
}
