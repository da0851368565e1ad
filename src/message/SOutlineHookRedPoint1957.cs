/*
 * Defines a protobuf contract with no fields, so only the type of the message carries information.
 * Unmatched wire data is kept through the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOutlineHookRedPoint1957")]
  public partial class SOutlineHookRedPoint1957 : global::ProtoBuf.IExtensible
  {
    public SOutlineHookRedPoint1957() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
