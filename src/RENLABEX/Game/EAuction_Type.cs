namespace RENLABEX.Game
{
    /// <summary>
    /// Values of EAuction_Type as its callers use them.
    /// </summary>
    public enum EAuction_Type
    {
        AllowAucSell = 1,
    }
}
