/*
 * Protobuf-net contract with no declared fields, so serializing it writes no bytes unless unknown
 * fields read earlier were kept in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestExplorationInfoMsg10038")]
  public partial class CRequestExplorationInfoMsg10038 : global::ProtoBuf.IExtensible
  {
    public CRequestExplorationInfoMsg10038() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
