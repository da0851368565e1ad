/*
 * Describes one member of a team and is the element type of TeamInfo.teamMembers at tag 3. It has
 * twenty-three members at tags 1 to 23: an optional nested Avatar, sixteen required ints, three
 * required bools and three optional strings. Required members are written on every serialize, even
 * at zero or false. The strings are skipped while they equal "", and the avatar while it is null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamMemberInfo")]
  public partial class TeamMemberInfo : global::ProtoBuf.IExtensible
  {
    public TeamMemberInfo() {}
    
    /// <summary>
    /// Written through Avatar's own contract when set. Left null, it is omitted entirely, and
    /// readers get null back and must guard before use.
    /// </summary>
    private Avatar _avatar = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Avatar avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    /// <summary>
    /// A 32-bit int, so any value past 2147483647 cannot be stored here. Positive values from
    /// 268435456 upward take five varint bytes.
    /// </summary>
    private int _battlePower;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }
    private int _camp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int camp
    {
      get { return _camp; }
      set { _camp = value; }
    }
    private int _careerId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int careerId
    {
      get { return _careerId; }
      set { _careerId = value; }
    }
    private int _channelId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"channelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int channelId
    {
      get { return _channelId; }
      set { _channelId = value; }
    }
    /// <summary>
    /// currHp and maxHp at tag 14 are independent ints. Nothing here keeps currHp between 0 and
    /// maxHp, and a negative value costs ten bytes.
    /// </summary>
    private int _currHp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"currHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currHp
    {
      get { return _currHp; }
      set { _currHp = value; }
    }
    private int _currWorldId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"currWorldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currWorldId
    {
      get { return _currWorldId; }
      set { _currWorldId = value; }
    }
    /// <summary>
    /// A single string here, while TeamListItemInfo.dragongroup is a list of strings at tag 3; the
    /// two share a name but not a shape.
    /// </summary>
    private string _dragongroup = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"dragongroup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string dragongroup
    {
      get { return _dragongroup; }
      set { _dragongroup = value; }
    }
    private int _gpModelId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"gpModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gpModelId
    {
      get { return _gpModelId; }
      set { _gpModelId = value; }
    }
    /// <summary>
    /// Each member carries its own flag, and these classes do not check how many members of a team
    /// have isLeader set.
    /// </summary>
    private bool _isLeader;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"isLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isLeader
    {
      get { return _isLeader; }
      set { _isLeader = value; }
    }
    private bool _isOnLine;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"isOnLine", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOnLine
    {
      get { return _isOnLine; }
      set { _isOnLine = value; }
    }
    private bool _isRole;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"isRole", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isRole
    {
      get { return _isRole; }
      set { _isRole = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _maxHp;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxHp
    {
      get { return _maxHp; }
      set { _maxHp = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    /// <summary>
    /// A single int at tag 20, unlike the list of ints named union in TeamListItemInfo at tag 19.
    /// </summary>
    private int _union;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"union", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int union
    {
      get { return _union; }
      set { _union = value; }
    }
    /// <summary>
    /// The bytes carry only tag 21, so renaming the C# property leaves the wire format unchanged,
    /// while changing the tag number does not.
    /// </summary>
    private string _unionNmae = "";
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"unionNmae", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionNmae
    {
      get { return _unionNmae; }
      set { _unionNmae = value; }
    }
    private int _unionRankLevel;
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"unionRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionRankLevel
    {
      get { return _unionRankLevel; }
      set { _unionRankLevel = value; }
    }
    /// <summary>
    /// The tags run 1 to 23 with no gaps, so a new member needs tag 24 or above to stay readable by
    /// existing peers.
    /// </summary>
    private int _vipLevel;
    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    /// <summary>
    /// Lazily holds fields with undeclared tags; with createIfMissing false it returns whatever is
    /// stored, possibly null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
