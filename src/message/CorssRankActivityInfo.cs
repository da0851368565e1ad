/*
 * Describes one ranking activity for protobuf-net. It holds required ids, two int times, text
 * fields and a rank type. It also holds two repeated lists, of CorssRankActivityRewardInfo and of
 * CorssRankActivityRankInfo, and one optional CorssRankActivityRankInfo. Instances travel as
 * elements of SResponseAPFActivityInfoMsg2812.activityInfos, and the same rank-info type appears
 * both in the list and in myRankInfo.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CorssRankActivityInfo")]
  public class CorssRankActivityInfo : global::ProtoBuf.IExtensible
  {
    private int _activityId;
    /// <summary>
    /// startTime and endTime are plain ints, and the code applies no ordering check between them.
    /// </summary>
    private int _startTime;
    private int _endTime;
    /// <summary>
    /// _desc and _titleUrl have no initializer, so they stay null until assigned, even though their
    /// members are marked required.
    /// </summary>
    private string _desc;
    private int _rankType;
    private CorssRankActivityRankInfo _myRankInfo;
    private string _titleUrl;
    private int _rankCondition;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string desc
    {
      get { return _desc; }
      set { _desc = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankType
    {
      get { return _rankType; }
      set { _rankType = value; }
    }
    /// <summary>
    /// Repeated tag 6 has only a getter, over the readonly list declared further down. Merging a
    /// payload into an existing instance appends to that list rather than replacing its entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"rewardInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CorssRankActivityRewardInfo> rewardInfos
    {
      get { return _rewardInfos; }
    }
  
    [global::ProtoBuf.ProtoMember(7, Name=@"rankInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CorssRankActivityRankInfo> rankInfos
    {
      get { return _rankInfos; }
    }
  
    /// <summary>
    /// Optional nested message with DefaultValue(null). It is omitted when null and reads back as
    /// null, so callers must check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"myRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CorssRankActivityRankInfo myRankInfo
    {
      get { return _myRankInfo; }
      set { _myRankInfo = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"titleUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string titleUrl
    {
      get { return _titleUrl; }
      set { _titleUrl = value; }
    }
    /// <summary>
    /// Required tag 10, so it is written even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"rankCondition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankCondition
    {
      get { return _rankCondition; }
      set { _rankCondition = value; }
    }
    /// <summary>
    /// These lists are declared after the properties but are initialized at construction, so
    /// rewardInfos and rankInfos are never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CorssRankActivityRewardInfo> _rewardInfos = new global::System.Collections.Generic.List<CorssRankActivityRewardInfo>();
    private readonly global::System.Collections.Generic.List<CorssRankActivityRankInfo> _rankInfos = new global::System.Collections.Generic.List<CorssRankActivityRankInfo>();
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
