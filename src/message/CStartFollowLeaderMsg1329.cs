/*
 * Protobuf-net contract with no fields. The request is identified by its message type alone and
 * serializes to an empty body.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartFollowLeaderMsg1329")]
  public partial class CStartFollowLeaderMsg1329 : global::ProtoBuf.IExtensible
  {
    public CStartFollowLeaderMsg1329() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
