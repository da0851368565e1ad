namespace RENLABEX.Game
{
    /// <summary>
    /// Values of EAntiqueRealOrFake as its callers use them.
    /// </summary>
    public enum EAntiqueRealOrFake
    {
        Antique_Real = 0,
    }
}
