/*
 * Carries no fields of its own, so protobuf-net writes an empty body for a new instance and echoes
 * back only the unknown fields kept from an earlier read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestDragonGroupMemberListMsg1501")]
  public partial class CRequestDragonGroupMemberListMsg1501 : global::ProtoBuf.IExtensible
  {
    public CRequestDragonGroupMemberListMsg1501() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
