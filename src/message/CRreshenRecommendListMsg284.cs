/*
 * Protobuf-net contract with no fields, so serializing it writes an empty payload; only unknown
 * fields kept in extensionObject could add bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRreshenRecommendListMsg284")]
  public partial class CRreshenRecommendListMsg284 : global::ProtoBuf.IExtensible
  {
    public CRreshenRecommendListMsg284() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
