/*
 * A protobuf-net message with no fields, so nothing of its own is written. GetExtensionObject sets
 * up storage for unrecognized fields on read, only when asked.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenOutlineOnHook1950")]
  public partial class COpenOutlineOnHook1950 : global::ProtoBuf.IExtensible
  {
    public COpenOutlineOnHook1950() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
