/*
 * Carries one repeated field, a list of VoiceUnionMember under tag 1, with no other data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SVoiceUnionMemberList1341")]
  public partial class SVoiceUnionMemberList1341 : global::ProtoBuf.IExtensible
  {
    public SVoiceUnionMemberList1341() {}
    
    /// <summary>
    /// Read-only list that deserialization fills in place. An empty member list sends no bytes, so
    /// the receiver gets an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<VoiceUnionMember> _members = new global::System.Collections.Generic.List<VoiceUnionMember>();
    [global::ProtoBuf.ProtoMember(1, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<VoiceUnionMember> members
    {
      get { return _members; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
