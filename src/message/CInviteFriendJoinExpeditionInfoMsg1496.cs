/*
 * Declares a protobuf-net message with no members, so its encoded form is empty unless extension
 * data was kept.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CInviteFriendJoinExpeditionInfoMsg1496")]
  public partial class CInviteFriendJoinExpeditionInfoMsg1496 : global::ProtoBuf.IExtensible
  {
    public CInviteFriendJoinExpeditionInfoMsg1496() {}
    
    /// <summary>
    /// Null until requested with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
