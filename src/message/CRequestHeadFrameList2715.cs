/*
 * Protobuf-net contract declaring no members, so a fresh instance serializes to an empty body, and
 * only extension data kept from a prior deserialization adds bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestHeadFrameList2715")]
  public partial class CRequestHeadFrameList2715 : global::ProtoBuf.IExtensible
  {
    public CRequestHeadFrameList2715() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
