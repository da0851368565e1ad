namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of DefinePlayer as its callers use them.
    /// </summary>
    public enum DefinePlayer
    {
        LAYER_PRELOADUI = 0,
    }
}
