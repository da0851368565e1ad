/*
 * Declares CGetMountInfoMsg1396 as an empty protobuf-net contract; its encoding holds only the
 * unknown fields that the lazily created extension object kept.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetMountInfoMsg1396")]
  public partial class CGetMountInfoMsg1396 : global::ProtoBuf.IExtensible
  {
    public CGetMountInfoMsg1396() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
