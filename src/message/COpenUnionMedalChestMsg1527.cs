/*
 * A protobuf-net contract with no fields, so it writes an empty body. Unknown fields seen on read
 * are stored in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenUnionMedalChestMsg1527")]
  public partial class COpenUnionMedalChestMsg1527 : global::ProtoBuf.IExtensible
  {
    public COpenUnionMedalChestMsg1527() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
