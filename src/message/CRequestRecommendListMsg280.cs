/*
 * Protobuf-net request contract that declares no fields and writes nothing; fields it does not
 * know are preserved in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestRecommendListMsg280")]
  public partial class CRequestRecommendListMsg280 : global::ProtoBuf.IExtensible
  {
    public CRequestRecommendListMsg280() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
