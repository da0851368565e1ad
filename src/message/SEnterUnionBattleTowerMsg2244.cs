/*
 * Carries figures for two sides as one protobuf-net message. These are begin and end times,
 * points, tower counts, union levels and experience for the enemy and owner sides. It also holds
 * ids for the left and owner unions, left and right names, and an optional
 * UnionBattleTowerRankInfo. Of the 15 fields, the 12 numeric scalars are required and always
 * written, while the two names and the rank object are optional. Field numbers run 1 to 15 with no
 * gaps, so every key fits in a single byte.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnterUnionBattleTowerMsg2244")]
  public partial class SEnterUnionBattleTowerMsg2244 : global::ProtoBuf.IExtensible
  {
    public SEnterUnionBattleTowerMsg2244() {}
    
    /// <summary>
    /// Both times are longs written as varints. A value of 0 still costs a key byte and one value
    /// byte because the fields are required.
    /// </summary>
    private long _battleBeginTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleBeginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long battleBeginTime
    {
      get { return _battleBeginTime; }
      set { _battleBeginTime = value; }
    }
    private long _battleEndTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battleEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long battleEndTime
    {
      get { return _battleEndTime; }
      set { _battleEndTime = value; }
    }
    /// <summary>
    /// Enemy fields 3 to 6 pair by name with owner fields 9, 10, 11 and 13; each pair shares type
    /// and encoding.
    /// </summary>
    private int _enemyPoint;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"enemyPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enemyPoint
    {
      get { return _enemyPoint; }
      set { _enemyPoint = value; }
    }
    private int _enemyTowerNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"enemyTowerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enemyTowerNum
    {
      get { return _enemyTowerNum; }
      set { _enemyTowerNum = value; }
    }
    private int _enemyUnionExp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"enemyUnionExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enemyUnionExp
    {
      get { return _enemyUnionExp; }
      set { _enemyUnionExp = value; }
    }
    private int _enemyUnionLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"enemyUnionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enemyUnionLevel
    {
      get { return _enemyUnionLevel; }
      set { _enemyUnionLevel = value; }
    }
    /// <summary>
    /// leftUnionId is field 7 and ownerUnionId is field 12. The class has a left name and a right
    /// name, but ids only for left and owner.
    /// </summary>
    private int _leftUnionId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"leftUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftUnionId
    {
      get { return _leftUnionId; }
      set { _leftUnionId = value; }
    }
    /// <summary>
    /// Starts empty rather than null. While it matches the DefaultValue attribute, protobuf-net
    /// omits it on write, and a null assignment is also not written.
    /// </summary>
    private string _leftUnionName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"leftUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leftUnionName
    {
      get { return _leftUnionName; }
      set { _leftUnionName = value; }
    }
    private int _ownerPoint;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"ownerPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerPoint
    {
      get { return _ownerPoint; }
      set { _ownerPoint = value; }
    }
    private int _ownerTowerNum;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"ownerTowerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerTowerNum
    {
      get { return _ownerTowerNum; }
      set { _ownerTowerNum = value; }
    }
    private int _ownerUnionExp;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"ownerUnionExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerUnionExp
    {
      get { return _ownerUnionExp; }
      set { _ownerUnionExp = value; }
    }
    private int _ownerUnionId;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"ownerUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerUnionId
    {
      get { return _ownerUnionId; }
      set { _ownerUnionId = value; }
    }
    private int _ownerUnionLevel;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"ownerUnionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerUnionLevel
    {
      get { return _ownerUnionLevel; }
      set { _ownerUnionLevel = value; }
    }
    /// <summary>
    /// Null unless field 14 arrives. As an embedded message it is length-prefixed under key byte
    /// 0x72, since (14 &lt;&lt; 3) | 2 = 114.
    /// </summary>
    private UnionBattleTowerRankInfo _rankInfo = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"rankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionBattleTowerRankInfo rankInfo
    {
      get { return _rankInfo; }
      set { _rankInfo = value; }
    }
    /// <summary>
    /// Field 15 is the largest number whose key still fits in one byte: (15 &lt;&lt; 3) | 2 = 122,
    /// while field 16 would need two.
    /// </summary>
    private string _rightUnionName = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"rightUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rightUnionName
    {
      get { return _rightUnionName; }
      set { _rightUnionName = value; }
    }
    /// <summary>
    /// Holds unknown fields, and is created only when GetExtensionObject is asked to create it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
