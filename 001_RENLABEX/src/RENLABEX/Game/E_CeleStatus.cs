namespace RENLABEX.Game
{
    /// <summary>
    /// Values of E_CeleStatus as its callers use them.
    /// </summary>
    public enum E_CeleStatus
    {
        CeleReady = 0,
    }
}
