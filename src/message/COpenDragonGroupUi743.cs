/*
 * A protobuf-net contract with no fields, whose serialized body is empty. Its explicit IExtensible
 * member hands unknown fields to protobuf-net's shared extension storage.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenDragonGroupUi743")]
  public partial class COpenDragonGroupUi743 : global::ProtoBuf.IExtensible
  {
    public COpenDragonGroupUi743() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
