namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of E_msgbox as its callers use them.
    /// </summary>
    public enum E_msgbox
    {
        THIS_MATTER_MUST_BE_HANDLED_ON_THE_FLOOR = 0,
        BOSS_CANNOT_OPEN = 1,
        Level_limit = 2,
        NITER_DAXUNYINXIANG = 3,
        DONTSAYNULL = 4,
    }
}
