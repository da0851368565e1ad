namespace RENLABEX.Game
{
    /// <summary>
    /// Values of UnionVoiceTypeEnum as its callers use them.
    /// </summary>
    public enum UnionVoiceTypeEnum
    {
        UVT_LeaveUnionVoice = 0,
    }
}
