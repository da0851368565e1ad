namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EGuiResource_91 as its callers use them.
    /// </summary>
    public enum EGuiResource_91
    {
        _91202252 = 91202252,
        _91202253 = 91202253,
        _91202254 = 91202254,
        _91202255 = 91202255,
    }
}
