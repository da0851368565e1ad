/*
 * Snapshots one role by id as a protobuf-net contract with twenty-three tags: appearance through
 * an optional Avatar, fields such as name, level, sex and career, combat state such as camp,
 * relation, pk state and temporary fighting state, and optional sub-messages for union head info
 * and mount state. It shares battleRelation, buffs, campId, curPos, currState, dir, id and props
 * with BNPCEnterMsg321, most of them under different tag numbers, so bytes of one type must not be
 * read as the other. Required ints and the bool are written on every send, while null
 * sub-messages, empty lists and empty strings are left out.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BRobotRoleEnterMsg701")]
  public partial class BRobotRoleEnterMsg701 : global::ProtoBuf.IExtensible
  {
    public BRobotRoleEnterMsg701() {}
    
    /// <summary>
    /// Null until set or read; an omitted avatar stays null, so code using it must check first.
    /// </summary>
    private Avatar _avatar = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Avatar avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    /// <summary>
    /// battleRelation is tag 2 here but tag 1 in BNPCEnterMsg321; code that handles both types must
    /// read each through its own property.
    /// </summary>
    private int _battleRelation;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleRelation
    {
      get { return _battleRelation; }
      set { _battleRelation = value; }
    }
    /// <summary>
    /// buffs keeps tag 3, as in BNPCEnterMsg321; the list is never null and incoming entries are
    /// appended to any already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BuffInfo> _buffs = new global::System.Collections.Generic.List<BuffInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BuffInfo> buffs
    {
      get { return _buffs; }
    }
  
    private int _campId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int campId
    {
      get { return _campId; }
      set { _campId = value; }
    }
    private int _careerId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int careerId
    {
      get { return _careerId; }
      set { _careerId = value; }
    }
    private Vector2Msg _curPos = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg curPos
    {
      get { return _curPos; }
      set { _curPos = value; }
    }
    private int _currState;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }
    private int _dir;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private int _ghostPetModelId;
    /// <summary>
    /// ghostPetModelId is required, so 0 is sent explicitly rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"ghostPetModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ghostPetModelId
    {
      get { return _ghostPetModelId; }
      set { _ghostPetModelId = value; }
    }
    /// <summary>
    /// headInfo and mountState are optional sub-messages that are null when absent; each must be
    /// checked before use.
    /// </summary>
    private UnionHeadInfo _headInfo = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"headInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionHeadInfo headInfo
    {
      get { return _headInfo; }
      set { _headInfo = value; }
    }
    private int _id;
    /// <summary>
    /// id sits at tag 11 here, against tag 8 in BNPCEnterMsg321.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private bool _isInSafeArea;
    /// <summary>
    /// The only bool; it is required, so false is sent as tag 0x60 and value 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"isInSafeArea", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isInSafeArea
    {
      get { return _isInSafeArea; }
      set { _isInSafeArea = value; }
    }
    private int _level;
    /// <summary>
    /// level and peakLevel are separate required ints; nothing in the contract ties one to the
    /// other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private MountStateInfo _mountState = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"mountState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MountStateInfo mountState
    {
      get { return _mountState; }
      set { _mountState = value; }
    }
    private string _name = "";
    /// <summary>
    /// name and unionName start as "" and are marked with that default, so they are not written
    /// when empty and a reader sees "" rather than null for an absent value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    private int _pkState;
    /// <summary>
    /// pkState, powerRankLevel and tempFightingState are plain ints with no range in the contract;
    /// any value is accepted, and a negative one takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"pkState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pkState
    {
      get { return _pkState; }
      set { _pkState = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    private readonly global::System.Collections.Generic.List<PropPairMsg> _props = new global::System.Collections.Generic.List<PropPairMsg>();
    /// <summary>
    /// props moves to tag 19 here from tag 11 in BNPCEnterMsg321; like buffs, it is never null and
    /// is filled by appending.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, Name=@"props", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> props
    {
      get { return _props; }
    }
  
    private int _sex;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private int _tempFightingState;
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"tempFightingState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tempFightingState
    {
      get { return _tempFightingState; }
      set { _tempFightingState = value; }
    }
    private int _titleId;
    /// <summary>
    /// titleId is always written: a 0 travels as tag bytes 0xB0 0x01 plus 0x00, since tags from 16
    /// up need two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
