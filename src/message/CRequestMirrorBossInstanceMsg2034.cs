/*
 * Protobuf-net request contract with no declared fields; it serializes to an empty body, and
 * extensionObject keeps any unknown fields encountered while reading.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMirrorBossInstanceMsg2034")]
  public partial class CRequestMirrorBossInstanceMsg2034 : global::ProtoBuf.IExtensible
  {
    public CRequestMirrorBossInstanceMsg2034() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
