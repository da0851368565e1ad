/*
 * Reports a changed model id for one role: required ints newLeaderModelId under tag 1 and roleId
 * under tag 2, via protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BOnRoleGhostPetModify1151")]
  public partial class BOnRoleGhostPetModify1151 : global::ProtoBuf.IExtensible
  {
    public BOnRoleGhostPetModify1151() {}
    
    private int _newLeaderModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"newLeaderModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newLeaderModelId
    {
      get { return _newLeaderModelId; }
      set { _newLeaderModelId = value; }
    }
    /// <summary>
    /// roleId has the higher tag, so on the wire it follows the model id; protobuf-net matches
    /// fields by tag, so readers do not depend on that order.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
