/*
 * Declares a protobuf message with no fields, so its serialized form is empty apart from any
 * unknown fields kept by the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOperateUIOrganMsg506")]
  public partial class SOperateUIOrganMsg506 : global::ProtoBuf.IExtensible
  {
    public SOperateUIOrganMsg506() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
