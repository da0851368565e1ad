/*
 * Defines a protobuf-net message with no fields of its own, so its encoded body is empty apart
 * from any unknown fields kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SManualSendHelpDMsg1087")]
  public partial class SManualSendHelpDMsg1087 : global::ProtoBuf.IExtensible
  {
    public SManualSendHelpDMsg1087() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
