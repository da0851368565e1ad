/*
 * Empty protobuf-net contract: zero bytes on the wire, with extensionObject left null until
 * protobuf-net requests it with createIfMissing set to true.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBigBossRoleListMsg1560")]
  public partial class CBigBossRoleListMsg1560 : global::ProtoBuf.IExtensible
  {
    public CBigBossRoleListMsg1560() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
