namespace RENLABEX.Game
{
    /// <summary>
    /// Values of ETextDesEnum as its callers use them.
    /// </summary>
    public enum ETextDesEnum
    {
        ID_90174764 = 90174764,
    }
}
