/*
 * Combines an optional nested contract, a repeated list of a second contract type, and two
 * list-plus-single pairs of a third contract type, all for protobuf-net. No field is marked
 * required, so when every reference is null and every list is empty the message serializes to no
 * bytes beyond any retained extension data. Unknown tags are kept in the extension store and
 * written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBigBossRewardUiInfoMsg1570")]
  public partial class SBigBossRewardUiInfoMsg1570 : global::ProtoBuf.IExtensible
  {
    public SBigBossRewardUiInfoMsg1570() {}
    
    /// <summary>
    /// Starts null and is omitted from output while null, and an incoming message without tag 1
    /// leaves it null.
    /// </summary>
    private RoleShowInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RoleShowInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    /// <summary>
    /// Reading appends to this existing list, so merging a second payload into the same instance
    /// adds to the elements already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<openBoxItem> _rewards = new global::System.Collections.Generic.List<openBoxItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<openBoxItem> rewards
    {
      get { return _rewards; }
    }
  
    private readonly global::System.Collections.Generic.List<RoleBigBossFightInfo> _rinfo = new global::System.Collections.Generic.List<RoleBigBossFightInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleBigBossFightInfo> rinfo
    {
      get { return _rinfo; }
    }
  
    /// <summary>
    /// Tag 4 is a single optional entry, separate from the repeated tag 3 list of the same type.
    /// </summary>
    private RoleBigBossFightInfo _rinfo2 = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rinfo2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RoleBigBossFightInfo rinfo2
    {
      get { return _rinfo2; }
      set { _rinfo2 = value; }
    }
    private readonly global::System.Collections.Generic.List<RoleBigBossFightInfo> _uinfo = new global::System.Collections.Generic.List<RoleBigBossFightInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"uinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleBigBossFightInfo> uinfo
    {
      get { return _uinfo; }
    }
  
    private RoleBigBossFightInfo _uinfo2 = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"uinfo2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RoleBigBossFightInfo uinfo2
    {
      get { return _uinfo2; }
      set { _uinfo2 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
