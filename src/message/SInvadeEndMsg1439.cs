/*
 * Bundles a string, an optional nested RoleShowInfo, a repeated string list and two repeated
 * nested-message lists as fields 1 to 5. The scalar members have setters, while the three lists
 * are created with the object and only read, so protobuf-net appends to them when decoding.
 * Optional members that hold their default are left off the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInvadeEndMsg1439")]
  public partial class SInvadeEndMsg1439 : global::ProtoBuf.IExtensible
  {
    public SInvadeEndMsg1439() {}
    
    /// <summary>
    /// Starts as the empty string. With DefaultValue("") an empty value is not written, and a
    /// missing field leaves the initializer's empty string in place.
    /// </summary>
    private string _beInvadeUnionName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"beInvadeUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string beInvadeUnionName
    {
      get { return _beInvadeUnionName; }
      set { _beInvadeUnionName = value; }
    }
    private RoleShowInfo _info = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RoleShowInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    /// <summary>
    /// Each string is written under its own tag 3, and list order is kept on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _invadeUnionName = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"invadeUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> invadeUnionName
    {
      get { return _invadeUnionName; }
    }
  
    private readonly global::System.Collections.Generic.List<InvadeRankInfo> _playerInfos = new global::System.Collections.Generic.List<InvadeRankInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"playerInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvadeRankInfo> playerInfos
    {
      get { return _playerInfos; }
    }
  
    /// <summary>
    /// Entries are whole AtInstanceDropItems messages; an empty list sends no tag 5 at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _reward = new global::System.Collections.Generic.List<AtInstanceDropItems>();
    [global::ProtoBuf.ProtoMember(5, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AtInstanceDropItems> reward
    {
      get { return _reward; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
