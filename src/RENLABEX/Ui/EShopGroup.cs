namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EShopGroup as its callers use them.
    /// </summary>
    public enum EShopGroup
    {
        Material = 0,
    }
}
