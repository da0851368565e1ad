/*
 * Pairs two required integers, beInvitedId as field 1 and spriteId as field 2, in a protobuf-net
 * contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTeamInviteRoleMsg56")]
  public partial class CTeamInviteRoleMsg56 : global::ProtoBuf.IExtensible
  {
    public CTeamInviteRoleMsg56() {}
    
    private int _beInvitedId;
    /// <summary>
    /// The field numbers fix the wire layout: beInvitedId = 7 and spriteId = 9 serialize as 0x08
    /// 0x07 0x10 0x09. Renumbering either one breaks compatibility with anything already reading
    /// this layout.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beInvitedId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beInvitedId
    {
      get { return _beInvitedId; }
      set { _beInvitedId = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
