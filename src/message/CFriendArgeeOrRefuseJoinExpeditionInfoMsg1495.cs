/*
 * Declares CFriendArgeeOrRefuseJoinExpeditionInfoMsg1495 as a protobuf-net contract with no
 * members, so its encoded body is empty apart from any unknown fields kept by the extension
 * object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CFriendArgeeOrRefuseJoinExpeditionInfoMsg1495")]
  public partial class CFriendArgeeOrRefuseJoinExpeditionInfoMsg1495 : global::ProtoBuf.IExtensible
  {
    public CFriendArgeeOrRefuseJoinExpeditionInfoMsg1495() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
