/*
 * A protobuf-net message with no members, serialized as an empty body. Fields it does not
 * recognize are kept on read through the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenPersonalDungeonMainMsg20025")]
  public partial class COpenPersonalDungeonMainMsg20025 : global::ProtoBuf.IExtensible
  {
    public COpenPersonalDungeonMainMsg20025() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
