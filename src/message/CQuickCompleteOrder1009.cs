/*
 * A protobuf-net message with no fields, so nothing of its own is serialized. Unrecognized fields
 * are kept through the extension object, which is created on demand.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CQuickCompleteOrder1009")]
  public partial class CQuickCompleteOrder1009 : global::ProtoBuf.IExtensible
  {
    public CQuickCompleteOrder1009() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
