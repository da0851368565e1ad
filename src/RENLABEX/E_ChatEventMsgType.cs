namespace RENLABEX
{
    /// <summary>
    /// Values of E_ChatEventMsgType as its callers use them.
    /// </summary>
    public enum E_ChatEventMsgType
    {
        E_MsgType_AreaNotice = 0,
    }
}
