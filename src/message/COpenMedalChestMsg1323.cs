/*
 * No fields are declared, so serialization writes an empty body. Unknown incoming fields are kept
 * in extensionObject by protobuf-net's extension storage.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenMedalChestMsg1323")]
  public partial class COpenMedalChestMsg1323 : global::ProtoBuf.IExtensible
  {
    public COpenMedalChestMsg1323() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
