namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of ECheckType as its callers use them.
    /// </summary>
    public enum ECheckType
    {
        ECheckTypeOnlyPopInformation = 0,
    }
}
