/*
 * Protobuf-net contract whose only data is a repeated upMembers field of VoiceUnionMember entries
 * at tag 1, with an extension store for unrecognized fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BVoiceUnionMemberUpResult1343")]
  public partial class BVoiceUnionMemberUpResult1343 : global::ProtoBuf.IExtensible
  {
    public BVoiceUnionMemberUpResult1343() {}
    
    /// <summary>
    /// Created once and never replaced, so upMembers is never null; deserialization appends decoded
    /// entries to this list, and an empty list puts nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<VoiceUnionMember> _upMembers = new global::System.Collections.Generic.List<VoiceUnionMember>();
    [global::ProtoBuf.ProtoMember(1, Name=@"upMembers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<VoiceUnionMember> upMembers
    {
      get { return _upMembers; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
