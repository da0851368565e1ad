/*
 * Field-less protobuf-net request contract; it writes nothing and holds unknown fields from input
 * in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionDragonInfoMsg1280")]
  public partial class CRequestUnionDragonInfoMsg1280 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionDragonInfoMsg1280() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
