/*
 * Declares a protobuf contract with no fields, so its encoded form is empty apart from any unknown
 * fields kept through the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SNoticeNewContactMsg1608")]
  public partial class SNoticeNewContactMsg1608 : global::ProtoBuf.IExtensible
  {
    public SNoticeNewContactMsg1608() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
