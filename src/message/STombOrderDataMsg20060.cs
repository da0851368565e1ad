/*
 * Carries one large state snapshot made of 22 fields under tags 1 to 22. Fourteen are required
 * scalars: integers, bools and three long times. Six are repeated lists, and two are optional
 * strings. Tags follow the alphabetical order of the field names. Every list is created empty up
 * front, and every string starts as "", so after a read no member is null. The class only stores
 * values and does not relate curExp to expLimit or expMax, or startTime to endTime.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STombOrderDataMsg20060")]
  public partial class STombOrderDataMsg20060 : global::ProtoBuf.IExtensible
  {
    public STombOrderDataMsg20060() {}
    
    /// <summary>
    /// Tag 1, repeated AllLvIdList entries. Deserialization appends to this readonly list, so the
    /// reference never changes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AllLvIdList> _allLvIdList = new global::System.Collections.Generic.List<AllLvIdList>();
    [global::ProtoBuf.ProtoMember(1, Name=@"allLvIdList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AllLvIdList> allLvIdList
    {
      get { return _allLvIdList; }
    }
  
    /// <summary>
    /// Repeated integers, each written with its own tag 2 because no packed option is set.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _commonList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"commonList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> commonList
    {
      get { return _commonList; }
    }
  
    private int _curExp;
    /// <summary>
    /// curExp is required, so 0 is written explicitly. This class does not compare it with expLimit
    /// or expMax.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"curExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curExp
    {
      get { return _curExp; }
      set { _curExp = value; }
    }
    private int _curLv;
    /// <summary>
    /// curLv is tag 4, a signed varint. No check ties it to maxLevel.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"curLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curLv
    {
      get { return _curLv; }
      set { _curLv = value; }
    }
    private int _curWeekExp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"curWeekExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curWeekExp
    {
      get { return _curWeekExp; }
      set { _curWeekExp = value; }
    }
    private bool _dailyReward;
    /// <summary>
    /// dailyReward is a required bool, written as 0 or 1 even when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"dailyReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool dailyReward
    {
      get { return _dailyReward; }
      set { _dailyReward = value; }
    }
    private int _des;
    /// <summary>
    /// des is tag 7, a required integer. Its value passes through unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"des", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int des
    {
      get { return _des; }
      set { _des = value; }
    }
    private long _endTime;
    /// <summary>
    /// endTime is a 64-bit signed varint. Negative values take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _expLimit;
    /// <summary>
    /// expLimit and expMax under tags 9 and 10 are separate required integers. Nothing here
    /// enforces an order between them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"expLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expLimit
    {
      get { return _expLimit; }
      set { _expLimit = value; }
    }
    private int _expMax;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"expMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expMax
    {
      get { return _expMax; }
      set { _expMax = value; }
    }
    private bool _isBuyMaster;
    /// <summary>
    /// isBuyMaster is a required bool, always written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"isBuyMaster", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isBuyMaster
    {
      get { return _isBuyMaster; }
      set { _isBuyMaster = value; }
    }
    /// <summary>
    /// Optional string that starts as "". Because DefaultValue is also "", an empty value is not
    /// written, and a read without tag 12 leaves it as "".
    /// </summary>
    private string _levelRecharge = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"levelRecharge", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string levelRecharge
    {
      get { return _levelRecharge; }
      set { _levelRecharge = value; }
    }
    /// <summary>
    /// Repeated integers under tag 13. The list is empty when no elements are sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _masterList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(13, Name=@"masterList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> masterList
    {
      get { return _masterList; }
    }
  
    /// <summary>
    /// maxLevel is tag 14, a required signed varint.
    /// </summary>
    private int _maxLevel;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"maxLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxLevel
    {
      get { return _maxLevel; }
      set { _maxLevel = value; }
    }
    /// <summary>
    /// seasonTaskInfos and taskInfos, under tags 15 and 18, use the same element type,
    /// TombOrderTaskInfo. Only the tag number keeps their entries apart on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TombOrderTaskInfo> _seasonTaskInfos = new global::System.Collections.Generic.List<TombOrderTaskInfo>();
    [global::ProtoBuf.ProtoMember(15, Name=@"seasonTaskInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TombOrderTaskInfo> seasonTaskInfos
    {
      get { return _seasonTaskInfos; }
    }
  
    /// <summary>
    /// Repeated TombOrderItemInfo entries, appended in arrival order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TombOrderItemInfo> _shopInfos = new global::System.Collections.Generic.List<TombOrderItemInfo>();
    [global::ProtoBuf.ProtoMember(16, Name=@"shopInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TombOrderItemInfo> shopInfos
    {
      get { return _shopInfos; }
    }
  
    /// <summary>
    /// startTime is tag 17, a 64-bit signed varint. It is read independently of endTime and
    /// weekEndTime.
    /// </summary>
    private long _startTime;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// Tag 18. Entries here never mix with seasonTaskInfos, even though both lists share an element
    /// type.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TombOrderTaskInfo> _taskInfos = new global::System.Collections.Generic.List<TombOrderTaskInfo>();
    [global::ProtoBuf.ProtoMember(18, Name=@"taskInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TombOrderTaskInfo> taskInfos
    {
      get { return _taskInfos; }
    }
  
    /// <summary>
    /// type is tag 19, a required integer.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Same behaviour as levelRecharge. An empty string is omitted when written and restored as ""
    /// on read.
    /// </summary>
    private string _upgradeRecharge = "";
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"upgradeRecharge", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string upgradeRecharge
    {
      get { return _upgradeRecharge; }
      set { _upgradeRecharge = value; }
    }
    /// <summary>
    /// weekEndTime is tag 21, a required long with no check against startTime.
    /// </summary>
    private long _weekEndTime;
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"weekEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long weekEndTime
    {
      get { return _weekEndTime; }
      set { _weekEndTime = value; }
    }
    /// <summary>
    /// weekRewardStatus is tag 22, the highest tag here. A new field needs an unused tag from 23 up
    /// rather than a renumbering.
    /// </summary>
    private int _weekRewardStatus;
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"weekRewardStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weekRewardStatus
    {
      get { return _weekRewardStatus; }
      set { _weekRewardStatus = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Any field with a tag outside 1 to 22 is kept here when read and written again when the
    /// message is sent.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
