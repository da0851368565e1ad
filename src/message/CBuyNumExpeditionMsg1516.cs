/*
 * Defines a protobuf-net message without fields; its serialized form is empty unless the extension
 * store has kept unknown fields from a decode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBuyNumExpeditionMsg1516")]
  public partial class CBuyNumExpeditionMsg1516 : global::ProtoBuf.IExtensible
  {
    public CBuyNumExpeditionMsg1516() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
