/*
 * A protobuf-net message with no fields, so its body is empty. Fields it does not know are stored
 * on read through the lazily created extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenInviteBoxRewardMsg10025")]
  public partial class COpenInviteBoxRewardMsg10025 : global::ProtoBuf.IExtensible
  {
    public COpenInviteBoxRewardMsg10025() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
