/*
 * A parameterless protobuf-net message, so the request is expressed only by its type. Any unknown
 * fields received are preserved in the extension object so they are written back on
 * re-serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCreateMonthCardHelpChatMsg2710")]
  public partial class CCreateMonthCardHelpChatMsg2710 : global::ProtoBuf.IExtensible
  {
    public CCreateMonthCardHelpChatMsg2710() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
