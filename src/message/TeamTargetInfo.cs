/*
 * Describes what a team is aiming at: two required ints at tags 1 and 2, then three optional
 * nested records at tags 3 to 5 of types TeamInstanceInfo, TeamLadderInfo and TeamInvadeInfo. The
 * three nested members are independent and nullable, so nothing here limits how many are set at
 * once, and readers check each one for null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamTargetInfo")]
  public partial class TeamTargetInfo : global::ProtoBuf.IExtensible
  {
    public TeamTargetInfo() {}
    
    /// <summary>
    /// Required ints are written even at 0. A target with 0 in both ints still produces four bytes,
    /// a tag byte and a zero byte each, before any nested record.
    /// </summary>
    private int _targetType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetType
    {
      get { return _targetType; }
      set { _targetType = value; }
    }
    private int _targetSubType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetSubType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetSubType
    {
      get { return _targetSubType; }
      set { _targetSubType = value; }
    }
    /// <summary>
    /// Each nested record is written as tag, length, then its body. TeamLadderInfo has no fields,
    /// so setting it costs two bytes.
    /// </summary>
    private TeamInstanceInfo _instanceInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"instanceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamInstanceInfo instanceInfo
    {
      get { return _instanceInfo; }
      set { _instanceInfo = value; }
    }
    private TeamLadderInfo _ladderInfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ladderInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamLadderInfo ladderInfo
    {
      get { return _ladderInfo; }
      set { _ladderInfo = value; }
    }
    private TeamInvadeInfo _invadeInfo = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"invadeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamInvadeInfo invadeInfo
    {
      get { return _invadeInfo; }
      set { _invadeInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
