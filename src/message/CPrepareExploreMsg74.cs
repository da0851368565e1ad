/*
 * Declares no fields, so its serialized body is empty. Unknown fields seen on read are stored in
 * protobuf-net's extension object, which is created on demand.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPrepareExploreMsg74")]
  public partial class CPrepareExploreMsg74 : global::ProtoBuf.IExtensible
  {
    public CPrepareExploreMsg74() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
