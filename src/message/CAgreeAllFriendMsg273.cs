/*
 * Protobuf-net contract with no declared fields; only its extension store, filled lazily when
 * unrecognized tags are read, can give it content on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAgreeAllFriendMsg273")]
  public partial class CAgreeAllFriendMsg273 : global::ProtoBuf.IExtensible
  {
    public CAgreeAllFriendMsg273() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
