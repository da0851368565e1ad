/*
 * Protobuf-net request contract with no declared fields; its body is empty, and extensionObject
 * holds any unknown fields read from input.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestShopTitleListMsg690")]
  public partial class CRequestShopTitleListMsg690 : global::ProtoBuf.IExtensible
  {
    public CRequestShopTitleListMsg690() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
