/*
 * Protobuf-net contract with no fields. The message type alone is the request, and an instance
 * serializes to an empty payload.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartersListMsg544")]
  public partial class CStartersListMsg544 : global::ProtoBuf.IExtensible
  {
    public CStartersListMsg544() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
