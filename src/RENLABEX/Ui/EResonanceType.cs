namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of EResonanceType as its callers use them.
    /// </summary>
    public enum EResonanceType
    {
        EK_RESONANCE_TYPE_ONCE = 0,
        EK_RESONANCE_TYPE_TOTAL = 1,
    }
}
