/*
 * Protobuf-net contract with no fields; its serialized body is empty, and GetExtensionObject
 * creates the unknown-field store only when protobuf-net asks for it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBatchDispatch2021")]
  public partial class CBatchDispatch2021 : global::ProtoBuf.IExtensible
  {
    public CBatchDispatch2021() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
