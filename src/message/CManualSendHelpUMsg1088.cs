/*
 * A protobuf-net contract with no declared fields. A new instance writes nothing, and only
 * extension data kept from a read can add bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CManualSendHelpUMsg1088")]
  public partial class CManualSendHelpUMsg1088 : global::ProtoBuf.IExtensible
  {
    public CManualSendHelpUMsg1088() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
