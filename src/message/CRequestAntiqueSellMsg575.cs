/*
 * Protobuf-net contract with no declared fields, so serializing it writes no bytes unless unknown
 * fields read earlier were kept in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestAntiqueSellMsg575")]
  public partial class CRequestAntiqueSellMsg575 : global::ProtoBuf.IExtensible
  {
    public CRequestAntiqueSellMsg575() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
