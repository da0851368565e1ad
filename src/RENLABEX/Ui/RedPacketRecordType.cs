namespace RENLABEX.Ui
{
    /// <summary>
    /// Values of RedPacketRecordType as its callers use them.
    /// </summary>
    public enum RedPacketRecordType
    {
        Out = 0,
    }
}
