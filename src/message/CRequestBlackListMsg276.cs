/*
 * Protobuf-net contract with no declared fields, so serializing it writes no bytes unless unknown
 * fields were kept in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestBlackListMsg276")]
  public partial class CRequestBlackListMsg276 : global::ProtoBuf.IExtensible
  {
    public CRequestBlackListMsg276() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
