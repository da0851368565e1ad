/*
 * A protobuf-net message with no members. It encodes to zero bytes, and it keeps any unknown
 * fields it receives in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEmptyInviteList803")]
  public partial class CEmptyInviteList803 : global::ProtoBuf.IExtensible
  {
    public CEmptyInviteList803() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
