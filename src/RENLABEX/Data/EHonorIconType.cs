namespace RENLABEX.Data
{
    /// <summary>
    /// Values of EHonorIconType as its callers use them.
    /// </summary>
    public enum EHonorIconType
    {
        Career = 0,
        TitleLeft = 1,
        TitleRight = 2,
    }
}
