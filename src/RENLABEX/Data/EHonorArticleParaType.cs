namespace RENLABEX.Data
{
    /// <summary>
    /// Values of EHonorArticleParaType as its callers use them.
    /// </summary>
    public enum EHonorArticleParaType
    {
        Type = 0,
        Param1 = 1,
        Param2 = 2,
    }
}
