/*
 * Declares a protobuf-net contract with a repeated InvitationTaskInfo list, info, under tag 1 and
 * a required int inviteNum under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateInvitationStateMsg10024")]
  public partial class SUpdateInvitationStateMsg10024 : global::ProtoBuf.IExtensible
  {
    public SUpdateInvitationStateMsg10024() {}
    
    /// <summary>
    /// The list has no setter; protobuf-net adds decoded entries into it, and an empty list writes
    /// nothing, while inviteNum, being required, is written every time.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InvitationTaskInfo> _info = new global::System.Collections.Generic.List<InvitationTaskInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvitationTaskInfo> info
    {
      get { return _info; }
    }
  
    private int _inviteNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"inviteNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int inviteNum
    {
      get { return _inviteNum; }
      set { _inviteNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
