/*
 * A protobuf-net contract with no fields: it serializes to zero bytes, and any incoming tags land
 * in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BPrepareExploreMsg75")]
  public partial class BPrepareExploreMsg75 : global::ProtoBuf.IExtensible
  {
    public BPrepareExploreMsg75() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
