namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EDGResultType as its callers use them.
    /// </summary>
    public enum EDGResultType
    {
        GM_ACTIVITY_INFO = 0,
        GM_ACTIVITY_INFO_UPDATE = 1,
        GM_DEMON_TOWER_OPEN = 2,
        GM_DEMON_TOWER_CLOSE = 3,
    }
}
