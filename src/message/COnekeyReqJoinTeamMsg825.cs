/*
 * Has no fields of its own, so protobuf-net writes nothing for it. Any unrecognized fields read
 * from the wire are held in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COnekeyReqJoinTeamMsg825")]
  public partial class COnekeyReqJoinTeamMsg825 : global::ProtoBuf.IExtensible
  {
    public COnekeyReqJoinTeamMsg825() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
