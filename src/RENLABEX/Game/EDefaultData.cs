namespace RENLABEX.Game
{
    /// <summary>
    /// Values of EDefaultData as its callers use them.
    /// </summary>
    public enum EDefaultData
    {
        EffectFlyEffect = 0,
    }
}
