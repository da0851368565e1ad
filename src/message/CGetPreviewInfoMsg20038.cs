/*
 * Declares CGetPreviewInfoMsg20038 as a protobuf-net contract with no fields, so it encodes to an
 * empty body plus any unknown fields it kept.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetPreviewInfoMsg20038")]
  public partial class CGetPreviewInfoMsg20038 : global::ProtoBuf.IExtensible
  {
    public CGetPreviewInfoMsg20038() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
