/*
 * Defines a protobuf-net message with no members of its own, so encoding a fresh instance produces
 * zero bytes; unknown fields are preserved if present.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CClearAllJoinApply849")]
  public partial class CClearAllJoinApply849 : global::ProtoBuf.IExtensible
  {
    public CClearAllJoinApply849() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
