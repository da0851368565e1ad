/*
 * Protobuf-net contract declaring no members, so a fresh instance serializes to an empty body, and
 * only extension data kept from a prior deserialization adds bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqSuperVipGmInfoMsg1554")]
  public partial class CReqSuperVipGmInfoMsg1554 : global::ProtoBuf.IExtensible
  {
    public CReqSuperVipGmInfoMsg1554() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
