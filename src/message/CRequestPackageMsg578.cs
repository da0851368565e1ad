/*
 * Field-less protobuf-net request contract; it serializes to an empty body, keeping unrecognised
 * fields from input in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestPackageMsg578")]
  public partial class CRequestPackageMsg578 : global::ProtoBuf.IExtensible
  {
    public CRequestPackageMsg578() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
