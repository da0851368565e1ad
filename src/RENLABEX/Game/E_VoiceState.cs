namespace RENLABEX.Game
{
    /// <summary>
    /// Values of E_VoiceState as its callers use them.
    /// </summary>
    public enum E_VoiceState
    {
        NONE = 0,
    }
}
