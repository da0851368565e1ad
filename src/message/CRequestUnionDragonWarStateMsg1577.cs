/*
 * Protobuf-net request contract with no declared members; its body is empty, and extensionObject
 * keeps any unrecognised fields read in.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionDragonWarStateMsg1577")]
  public partial class CRequestUnionDragonWarStateMsg1577 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionDragonWarStateMsg1577() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
