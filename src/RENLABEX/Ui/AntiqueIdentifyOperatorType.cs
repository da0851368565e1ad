namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of AntiqueIdentifyOperatorType as its callers use them.
    /// </summary>
    public enum AntiqueIdentifyOperatorType
    {
        IsIdentify = 0,
    }
}
