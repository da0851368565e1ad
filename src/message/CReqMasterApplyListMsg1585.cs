/*
 * Protobuf-net contract declaring no members, so a fresh instance serializes to an empty body, and
 * only extension data kept from a prior deserialization adds bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqMasterApplyListMsg1585")]
  public partial class CReqMasterApplyListMsg1585 : global::ProtoBuf.IExtensible
  {
    public CReqMasterApplyListMsg1585() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
