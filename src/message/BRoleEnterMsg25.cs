/*
 * Defines the protobuf-net contract BRoleEnterMsg25, which the ProtoBuf serializer reads and
 * writes by tag number, using each of tags 1 to 35 once. It nests Vector2Msg, Avatar,
 * UnionHeadInfo, MountStateInfo, PropPairMsg and BuffInfo messages and holds three repeated lists.
 * Ten members are required and are written whatever their value. The rest are optional and are
 * left off the wire when they equal their default of 0, false, empty string or null. Tags the
 * class does not know are kept in the extension object and written back out on re-serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BRoleEnterMsg25")]
  public class BRoleEnterMsg25 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The serializer calls this constructor first, so every field starts at its initialiser value
    /// before any tag from the stream is applied.
    /// </summary>
    public BRoleEnterMsg25() {}
    
    private int _id;
    /// <summary>
    /// Required, so an id of 0 is still sent: one key byte 0x08 followed by one zero byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _name = "";
    /// <summary>
    /// Optional string with an empty default. An empty name costs nothing on the wire, and an
    /// absent field leaves the property as an empty string, never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _careerId;
    /// <summary>
    /// The required ints at tags 3 to 5 are always written, each as a one-byte key plus a varint
    /// whose length grows with the value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int careerId
    {
      get { return _careerId; }
      set { _careerId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    /// <summary>
    /// There is no setter. Decoded PropPairMsg items are appended to this existing list, and an
    /// empty list produces no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.PropPairMsg> _props = new global::System.Collections.Generic.List<message.PropPairMsg>();
    [global::ProtoBuf.ProtoMember(6, Name=@"props", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.PropPairMsg> props
    {
      get { return _props; }
    }

    /// <summary>
    /// The initialiser is null even though the member is required. It differs from headInfo and
    /// mountState, which are optional with a null default.
    /// </summary>
    private message.Vector2Msg _curPos = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public message.Vector2Msg curPos
    {
      get { return _curPos; }
      set { _curPos = value; }
    }
    private float _dir = default(float);
    /// <summary>
    /// Four-byte fixed float. It is omitted only when exactly 0f, so a tiny non-zero angle still
    /// costs five bytes: key plus four.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    /// <summary>
    /// Repeated BuffInfo entries, each written as its own length-prefixed nested message under tag
    /// 9. The reader appends them to this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.BuffInfo> _buffs = new global::System.Collections.Generic.List<message.BuffInfo>();
    [global::ProtoBuf.ProtoMember(9, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.BuffInfo> buffs
    {
      get { return _buffs; }
    }

    private int _currState;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }
    private int _campId;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int campId
    {
      get { return _campId; }
      set { _campId = value; }
    }
    private int _opOrganSpriteId = default(int);
    /// <summary>
    /// Optional ints such as this are dropped when 0. A reader therefore cannot tell a sent 0 from
    /// a missing field, since both give 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"opOrganSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opOrganSpriteId
    {
      get { return _opOrganSpriteId; }
      set { _opOrganSpriteId = value; }
    }
    private int _opOrganTime = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"opOrganTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opOrganTime
    {
      get { return _opOrganTime; }
      set { _opOrganTime = value; }
    }
    private message.Avatar _avatar;
    /// <summary>
    /// Required nested Avatar with no initialiser. It is null on a new instance until it is
    /// assigned or read from the stream.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public message.Avatar avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private bool _isInSafeArea = default(bool);
    /// <summary>
    /// Optional bool with default false. Only true is written, as the tag-15 key (15 &lt;&lt; 3 =
    /// 120, one byte) followed by varint 1, two bytes in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"isInSafeArea", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isInSafeArea
    {
      get { return _isInSafeArea; }
      set { _isInSafeArea = value; }
    }
    private int _opOrganModelId = default(int);
    /// <summary>
    /// From tag 16 on, every key takes two bytes. For tag 16 as a varint the key value is 128,
    /// encoded as 0x80 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"opOrganModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opOrganModelId
    {
      get { return _opOrganModelId; }
      set { _opOrganModelId = value; }
    }
    private int _peakLevel = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    private int _carSpriteId;
    /// <summary>
    /// Required even though the tags around it are optional. The serializer treats each member on
    /// its own, so its position does not change that.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"carSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int carSpriteId
    {
      get { return _carSpriteId; }
      set { _carSpriteId = value; }
    }
    private message.UnionHeadInfo _headInfo = null;
    /// <summary>
    /// Optional nested message with a null default. When null, nothing is written. When absent on
    /// the wire, the property stays null, so code that reads it has to handle null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"headInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.UnionHeadInfo headInfo
    {
      get { return _headInfo; }
      set { _headInfo = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private int _pkState = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"pkState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pkState
    {
      get { return _pkState; }
      set { _pkState = value; }
    }
    private message.MountStateInfo _mountState = null;
    /// <summary>
    /// Same rule as headInfo: a null mountState sends no tag-22 bytes and reads back as null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"mountState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.MountStateInfo mountState
    {
      get { return _mountState; }
      set { _mountState = value; }
    }
    private int _tempFightingState = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"tempFightingState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tempFightingState
    {
      get { return _tempFightingState; }
      set { _tempFightingState = value; }
    }
    private int _viewLevel = default(int);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"viewLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int viewLevel
    {
      get { return _viewLevel; }
      set { _viewLevel = value; }
    }
    private int _titleId = default(int);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    private int _battleRelation = default(int);
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleRelation
    {
      get { return _battleRelation; }
      set { _battleRelation = value; }
    }
    private readonly global::System.Collections.Generic.List<string> _titleName = new global::System.Collections.Generic.List<string>();
    /// <summary>
    /// Repeated strings, one tag-27 entry per element, kept in the order they were written and
    /// appended to this list on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, Name=@"titleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> titleName
    {
      get { return _titleName; }
    }

    private int _serverID = default(int);
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"serverID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serverID
    {
      get { return _serverID; }
      set { _serverID = value; }
    }
    private int _battlePower;
    /// <summary>
    /// Required, so it is sent even at 0. Under TwosComplement a negative value takes a ten-byte
    /// varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(29, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }
    private int _powerRankLevel = default(int);
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    private int _ghostPetModelId = default(int);
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"ghostPetModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ghostPetModelId
    {
      get { return _ghostPetModelId; }
      set { _ghostPetModelId = value; }
    }
    private bool _isChangeAvatarState = default(bool);
    /// <summary>
    /// Optional bool handled like isInSafeArea: false is omitted and reads back as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"isChangeAvatarState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isChangeAvatarState
    {
      get { return _isChangeAvatarState; }
      set { _isChangeAvatarState = value; }
    }
    private int _turnJobLv = default(int);
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"turnJobLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int turnJobLv
    {
      get { return _turnJobLv; }
      set { _turnJobLv = value; }
    }
    private int _vipLevel = default(int);
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    private int _followBabyId = default(int);
    [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"followBabyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int followBabyId
    {
      get { return _followBabyId; }
      set { _followBabyId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Stores undeclared tags met during reading so that writing the object again reproduces them.
    /// It is created lazily when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
