/*
 * Describes one reward tier for a ranking activity. It holds a required rewardId, a rank kept as a
 * string, a description and an int condition. It also holds a repeated ItemInfo list, an optional
 * nested CorssRankActivityRankInfo, and optional rewardType and rewardName. The optional members
 * are dropped from the wire when they equal their DefaultValue.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CorssRankActivityRewardInfo")]
  public class CorssRankActivityRewardInfo : global::ProtoBuf.IExtensible
  {
    private int _rewardId;
    /// <summary>
    /// rank is a string here, whereas rank in CorssRankActivityRankInfo is an int, so a value
    /// cannot be assigned from one to the other directly.
    /// </summary>
    private string _rank;
    private string _rewardDesc;
    private int _rewardCondition;
    private CorssRankActivityRankInfo _roleInfo;
    /// <summary>
    /// _rewardType and _rewardName are initialized to the same values as their DefaultValue
    /// attributes, so an untouched instance writes neither tag 7 nor tag 8.
    /// </summary>
    private int _rewardType = default(int);
    private string _rewardName = "";
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rewardDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rewardDesc
    {
      get { return _rewardDesc; }
      set { _rewardDesc = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rewardCondition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardCondition
    {
      get { return _rewardCondition; }
      set { _rewardCondition = value; }
    }
    /// <summary>
    /// Repeated tag 5 has no setter. Fill it through the list, which is created with the object and
    /// is never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"rewardItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> rewardItems
    {
      get { return _rewardItems; }
    }
  
    /// <summary>
    /// roleInfo may be null after reading, because a null value is omitted when writing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CorssRankActivityRankInfo roleInfo
    {
      get { return _roleInfo; }
      set { _roleInfo = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rewardType
    {
      get { return _rewardType; }
      set { _rewardType = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rewardName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rewardName
    {
      get { return _rewardName; }
      set { _rewardName = value; }
    }
    private readonly global::System.Collections.Generic.List<ItemInfo> _rewardItems = new global::System.Collections.Generic.List<ItemInfo>();
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
