/*
 * Protobuf-net contract without fields, so its encoded body is empty. extensionObject only keeps
 * unknown fields met while decoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartTheDartMsg1023")]
  public partial class CStartTheDartMsg1023 : global::ProtoBuf.IExtensible
  {
    public CStartTheDartMsg1023() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
