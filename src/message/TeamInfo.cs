/*
 * Groups a team into one message. Nested base and target records sit at tags 1 and 2, a repeated
 * list of members at tag 3, and an optional string at tag 4. protobuf-net writes and reads each
 * nested type through its own contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamInfo")]
  public partial class TeamInfo : global::ProtoBuf.IExtensible
  {
    public TeamInfo() {}
    
    /// <summary>
    /// Both nested records default to null and are omitted while null, so readers must check them
    /// before use.
    /// </summary>
    private TeamBaseInfo _baseInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamBaseInfo baseInfo
    {
      get { return _baseInfo; }
      set { _baseInfo = value; }
    }
    private TeamTargetInfo _targetInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamTargetInfo targetInfo
    {
      get { return _targetInfo; }
      set { _targetInfo = value; }
    }
    /// <summary>
    /// Read-only and created up front, so it is never null. protobuf-net adds each decoded member
    /// to this same list, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TeamMemberInfo> _teamMembers = new global::System.Collections.Generic.List<TeamMemberInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"teamMembers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TeamMemberInfo> teamMembers
    {
      get { return _teamMembers; }
    }
  
    /// <summary>
    /// Optional with a "" default, so an empty value is not written and an absent tag 4 reads back
    /// as "".
    /// </summary>
    private string _vid = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"vid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string vid
    {
      get { return _vid; }
      set { _vid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
