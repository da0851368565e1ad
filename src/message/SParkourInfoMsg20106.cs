/*
 * Holds a required integer activityId, an optional single ParkourRankInfo ownRankInfo, a repeated
 * ParkourRankInfo list rankInfos and a required integer remainTimes, as protobuf fields 1 to 4.
 * The same element type serves both the single entry and the list, which are kept apart by tags 2
 * and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SParkourInfoMsg20106")]
  public partial class SParkourInfoMsg20106 : global::ProtoBuf.IExtensible
  {
    public SParkourInfoMsg20106() {}
    
    private int _activityId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }
    /// <summary>
    /// Optional and null by default: nothing is written while it is null, and a decoded message
    /// without field 2 leaves it null, so check it before reading.
    /// </summary>
    private ParkourRankInfo _ownRankInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ownRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ParkourRankInfo ownRankInfo
    {
      get { return _ownRankInfo; }
      set { _ownRankInfo = value; }
    }
    private readonly global::System.Collections.Generic.List<ParkourRankInfo> _rankInfos = new global::System.Collections.Generic.List<ParkourRankInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rankInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ParkourRankInfo> rankInfos
    {
      get { return _rankInfos; }
    }
  
    private int _remainTimes;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"remainTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remainTimes
    {
      get { return _remainTimes; }
      set { _remainTimes = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
