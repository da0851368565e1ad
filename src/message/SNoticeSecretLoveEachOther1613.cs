/*
 * Defines a protobuf contract with no declared members, so the type of the message is its whole
 * content. Any unrecognised fields survive only through the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SNoticeSecretLoveEachOther1613")]
  public partial class SNoticeSecretLoveEachOther1613 : global::ProtoBuf.IExtensible
  {
    public SNoticeSecretLoveEachOther1613() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
