/*
 * Empty protobuf-net request contract; it serializes to zero bytes, and unknown fields are stored
 * in extensionObject so they survive a round trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionIconOpenListMsg1691")]
  public partial class CRequestUnionIconOpenListMsg1691 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionIconOpenListMsg1691() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
