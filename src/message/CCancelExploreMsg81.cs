/*
 * Defines a protobuf-net message with no declared fields, so a fresh instance encodes to zero
 * bytes; unknown fields still round-trip through the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCancelExploreMsg81")]
  public partial class CCancelExploreMsg81 : global::ProtoBuf.IExtensible
  {
    public CCancelExploreMsg81() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
