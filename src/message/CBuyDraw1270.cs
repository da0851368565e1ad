/*
 * Defines a protobuf-net message with no declared members; serializing a fresh instance yields an
 * empty payload, and only unknown fields round-trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBuyDraw1270")]
  public partial class CBuyDraw1270 : global::ProtoBuf.IExtensible
  {
    public CBuyDraw1270() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
