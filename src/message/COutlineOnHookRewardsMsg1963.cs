/*
 * A protobuf-net message with no fields that serializes to an empty body. Unknown fields read with
 * it are held in the lazily created extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COutlineOnHookRewardsMsg1963")]
  public partial class COutlineOnHookRewardsMsg1963 : global::ProtoBuf.IExtensible
  {
    public COutlineOnHookRewardsMsg1963() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
