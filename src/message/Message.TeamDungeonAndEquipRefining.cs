/*
 * Defines protobuf-net message contracts: each class is a plain holder of tagged properties that
 * protobuf-net turns to and from bytes, with no logic, and none of the classes calls another. Some
 * of them carry the same key fields, such as dungeonId in the entry-position request and reply,
 * organId and operateState in both organ messages, and a string equipId across the refining and
 * upgrade messages. Every class implements IExtensible with its own private extension slot, so
 * that fields whose tags it does not declare are kept and written out again instead of being
 * dropped.
 */
namespace message
{
  /// <summary>
  /// The contract Name is the name schema tools see. The wire format carries only the member tag
  /// numbers, so renaming a class or property leaves encoded bytes readable. Changing a tag number
  /// breaks decoding for any peer that still uses the old number.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SChangeViewAngleMsg164")]
  public class SChangeViewAngleMsg164 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor and then assigns the
    /// decoded fields, so it must stay public and without parameters.
    /// </summary>
    public SChangeViewAngleMsg164() {}
    
    private float _x;
    /// <summary>
    /// Under FixedSize a float always takes four bytes after its one-byte tag, whatever its value.
    /// IsRequired makes protobuf-net write the field even when it is 0, so a zero coordinate is
    /// written rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float x
    {
      get { return _x; }
      set { _x = value; }
    }
    private float _y;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float y
    {
      get { return _y; }
      set { _y = value; }
    }
    private float _z;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float z
    {
      get { return _z; }
      set { _z = value; }
    }
    private int _lastTime;
    /// <summary>
    /// TwosComplement writes the int as a plain varint. For example, 300 takes two bytes (0xAC
    /// 0x02) after the tag, while any negative value such as -1 takes ten bytes, because it is
    /// sign-extended to 64 bits first.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }
    private float _centerDest;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"centerDest", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float centerDest
    {
      get { return _centerDest; }
      set { _centerDest = value; }
    }
    private float _leftShift;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"leftShift", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float leftShift
    {
      get { return _leftShift; }
      set { _leftShift = value; }
    }
    private float _downShift;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"downShift", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float downShift
    {
      get { return _downShift; }
      set { _downShift = value; }
    }
    private int _changeType;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"changeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int changeType
    {
      get { return _changeType; }
      set { _changeType = value; }
    }
    private float _changeSpeed;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"changeSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float changeSpeed
    {
      get { return _changeSpeed; }
      set { _changeSpeed = value; }
    }

    /// <summary>
    /// Every member of this class is required, so each encoded instance carries all eleven tags,
    /// even when every value is zero.
    /// </summary>
    private int _backType;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"backType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int backType
    {
      get { return _backType; }
      set { _backType = value; }
    }
    private float _backSpeed;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"backSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float backSpeed
    {
      get { return _backSpeed; }
      set { _backSpeed = value; }
    }
    /// <summary>
    /// Starts null. protobuf-net's Extensible helper creates the backing extension only when it is
    /// called with createIfMissing true, for example when the reader meets a tag this class does
    /// not declare; otherwise the helper returns the slot as it is.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it can be reached only through an
    /// IExtensible reference and does not appear on the class's public surface.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMonsterLockTargetMsg165")]
  public class SMonsterLockTargetMsg165 : global::ProtoBuf.IExtensible
  {
    public SMonsterLockTargetMsg165() {}
    
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private bool _isLock;
    /// <summary>
    /// A bool with Default format is encoded as a varint 0 or 1. Because the field is required,
    /// false is still written as one byte rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isLock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isLock
    {
      get { return _isLock; }
      set { _isLock = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestDungeonEntryPosMsg166")]
    public class CRequestDungeonEntryPosMsg166 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net needs this constructor in the same way as the other contracts in this file.
        /// </summary>
        public CRequestDungeonEntryPosMsg166() {}
    
        private int _dungeonId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dungeonId
        {
            get { return _dungeonId; }
            set { _dungeonId = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDungeonEntryPosMsg167")]
    public class SDungeonEntryPosMsg167 : global::ProtoBuf.IExtensible
    {
        public SDungeonEntryPosMsg167() {}
    
        private int _dungeonId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dungeonId
        {
            get { return _dungeonId; }
            set { _dungeonId = value; }
        }
        private int _worldId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldId
        {
            get { return _worldId; }
            set { _worldId = value; }
        }
        /// <summary>
        /// Starts null, so a newly built instance has no position until one is assigned. As a
        /// nested message, pos is encoded as a length-prefixed block after tag 3.
        /// </summary>
        private Vector2Msg _pos = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector2Msg pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// Carries teamId as its key, while the invite reply below uses roleId in the same slot. Both
    /// classes share the same success and reason layout.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendApplyJoinTeamResultMsg168")]
    public class SSendApplyJoinTeamResultMsg168 : global::ProtoBuf.IExtensible
    {
        public SSendApplyJoinTeamResultMsg168() {}
    
        private int _teamId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }
        private bool _success;
        /// <summary>
        /// Required, so a false result is written explicitly instead of being left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }
        /// <summary>
        /// With IsRequired false and a DefaultValue of 0, protobuf-net skips writing reason when it
        /// equals 0. A reader that finds no tag 3 keeps the initializer's 0, so a reason of 0 and
        /// an absent reason read back as the same value.
        /// </summary>
        private int _reason = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int reason
        {
            get { return _reason; }
            set { _reason = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendInviteJoinTeamResultMsg169")]
    public class SSendInviteJoinTeamResultMsg169 : global::ProtoBuf.IExtensible
    {
        public SSendInviteJoinTeamResultMsg169() {}
    
        private int _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private bool _success;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }
        /// <summary>
        /// Follows the same optional-zero rule as reason in the apply-join reply: 0 is omitted on
        /// write and comes back as 0 from the initializer on read.
        /// </summary>
        private int _reason = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int reason
        {
            get { return _reason; }
            set { _reason = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BPlaySoundMsg170")]
    public class BPlaySoundMsg170 : global::ProtoBuf.IExtensible
    {
        public BPlaySoundMsg170() {}
    
        private int _sourceId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sourceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int sourceId
        {
            get { return _sourceId; }
            set { _sourceId = value; }
        }
        private int _playType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int playType
        {
            get { return _playType; }
            set { _playType = value; }
        }
        private int _ChannelType = default(int);
        /// <summary>
        /// The wire Name keeps the capitalised spelling of the property. Only tag 3 matters on the
        /// wire, and a 0 here is omitted like the other optional ints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ChannelType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ChannelType
        {
            get { return _ChannelType; }
            set { _ChannelType = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// Has no fields, so an instance serializes to zero bytes unless its extension holds unknown
    /// fields. Nothing in the bytes identifies the type, so whatever carries the message has to
    /// supply that.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BInstanceBeInvadeMsg171")]
    public class BInstanceBeInvadeMsg171 : global::ProtoBuf.IExtensible
    {
        public BInstanceBeInvadeMsg171() {}
    
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// The class stores whatever values are set and does not check that currHp lies between 0 and
    /// maxHp. A negative value in either field costs ten bytes on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateTeamMemHPMsg172")]
    public class BUpdateTeamMemHPMsg172 : global::ProtoBuf.IExtensible
    {
        public BUpdateTeamMemHPMsg172() {}
    
        private int _spriteId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }
        private int _currHp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currHp
        {
            get { return _currHp; }
            set { _currHp = value; }
        }
        private int _maxHp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxHp
        {
            get { return _maxHp; }
            set { _maxHp = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// Carries organId and operateState, which are also fields of BOperateMiOrganMsg174 below. Here
    /// both are required, so an operateState of 0 is still written.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COperateMIOrganMsg173")]
    public class COperateMIOrganMsg173 : global::ProtoBuf.IExtensible
    {
        public COperateMIOrganMsg173() {}
    
        private int _organId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"organId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int organId
        {
            get { return _organId; }
            set { _organId = value; }
        }
        private int _operateState;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"operateState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int operateState
        {
            get { return _operateState; }
            set { _operateState = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// Unlike in COperateMIOrganMsg173, operateState is optional here (tag 4), so a state of 0 is
    /// not written and reads back as 0 from the initializer.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BOperateMiOrganMsg174")]
    public class BOperateMiOrganMsg174 : global::ProtoBuf.IExtensible
    {
        public BOperateMiOrganMsg174() {}
    
        private int _triggerId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"triggerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int triggerId
        {
            get { return _triggerId; }
            set { _triggerId = value; }
        }
        private int _organId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"organId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int organId
        {
            get { return _organId; }
            set { _organId = value; }
        }
        private int _organModelId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"organModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int organModelId
        {
            get { return _organModelId; }
            set { _organModelId = value; }
        }
        private int _operateState = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"operateState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int operateState
        {
            get { return _operateState; }
            set { _operateState = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEquipRefiningMsg175")]
    public class CEquipRefiningMsg175 : global::ProtoBuf.IExtensible
    {
        public CEquipRefiningMsg175() {}
    
        /// <summary>
        /// Unlike the int ids elsewhere in this file, the equipment id is a string. protobuf-net
        /// writes it as a length-prefixed UTF-8 byte sequence after tag 1.
        /// </summary>
        private string _equipId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string equipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }
        private int _proKey;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"proKey", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int proKey
        {
            get { return _proKey; }
            set { _proKey = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEquipRefiningResultMsg176")]
  public class SEquipRefiningResultMsg176 : global::ProtoBuf.IExtensible
  {
    public SEquipRefiningResultMsg176() {}
    
    private string _equipId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// The list is created together with the object and has no setter, so propList is never null.
    /// protobuf-net fills repeated tag 3 by adding each decoded EquipItemPropInfo to this existing
    /// list, so merging into an instance that already holds items appends to them instead of
    /// replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EquipItemPropInfo> _propList = new global::System.Collections.Generic.List<EquipItemPropInfo>();
    /// <summary>
    /// Repeated members have no IsRequired setting. An empty list writes nothing, and reading an
    /// absent tag 3 leaves the list empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"propList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EquipItemPropInfo> propList
    {
      get { return _propList; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEquipRefiningOperateMsg177")]
    public class CEquipRefiningOperateMsg177 : global::ProtoBuf.IExtensible
    {
        public CEquipRefiningOperateMsg177() {}
    
        private string _equipId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string equipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }
        /// <summary>
        /// Required, so an index of 0 is always written explicitly.
        /// </summary>
        private int _propIndex;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"propIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int propIndex
        {
            get { return _propIndex; }
            set { _propIndex = value; }
        }
        private int _operate;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"operate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int operate
        {
            get { return _operate; }
            set { _operate = value; }
        }
        /// <summary>
        /// Optional with a default of 0, so a resultIndex of 0 cannot be told apart from one that
        /// was never set: both are omitted on write and both read back as 0.
        /// </summary>
        private int _resultIndex = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"resultIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int resultIndex
        {
            get { return _resultIndex; }
            set { _resultIndex = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEquipUpgradeMsg178")]
    public class CEquipUpgradeMsg178 : global::ProtoBuf.IExtensible
    {
        public CEquipUpgradeMsg178() {}
    
        private string _equipId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string equipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }
        /// <summary>
        /// Without IsPacked, each int gets its own tag. For example, the items 5, 7 and 9 take six
        /// bytes: the tag byte 0x10 (field 2, varint) followed by the one-byte value, three times.
        /// The list is never null, and duplicates are kept in order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _costItems = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"costItems", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> costItems
        {
            get { return _costItems; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEquipUpgradeResultMsg179")]
    public class SEquipUpgradeResultMsg179 : global::ProtoBuf.IExtensible
    {
        public SEquipUpgradeResultMsg179() {}
    
        private string _equipId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string equipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }
        private int _result;
        /// <summary>
        /// Required, so a result of 0 is written on the wire rather than inferred from absence.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEquipRefiningOperateResultMsg180")]
    public class SEquipRefiningOperateResultMsg180 : global::ProtoBuf.IExtensible
    {
        public SEquipRefiningOperateResultMsg180() {}
    
        private string _equipId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string equipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }
        private int _result;
        /// <summary>
        /// Uses the same equipId and result layout as SEquipUpgradeResultMsg179 under a different
        /// contract name, so only the message type separates the two results.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// Has no fields and encodes to zero bytes apart from any kept extension data, just like
    /// BInstanceBeInvadeMsg171.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestLastUpgradeItemsMsg181")]
    public class CRequestLastUpgradeItemsMsg181 : global::ProtoBuf.IExtensible
    {
        public CRequestLastUpgradeItemsMsg181() {}
    
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLastUpgradeItemsListMsg182")]
    public class SLastUpgradeItemsListMsg182 : global::ProtoBuf.IExtensible
    {
        public SLastUpgradeItemsListMsg182() {}
    
        /// <summary>
        /// This is a repeated field with tag byte 0x08 and no packing, so each id is preceded by
        /// its own tag. Decoding appends to this always-present list, and an empty list writes
        /// nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _itemId = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> itemId
        {
            get { return _itemId; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// The first six fields are required and always written. Fields 7 to 11 are optional, and each
    /// one is written only when it differs from its zero default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BRoleLevelExpUpMsg183")]
    public class BRoleLevelExpUpMsg183 : global::ProtoBuf.IExtensible
    {
        public BRoleLevelExpUpMsg183() {}
    
        private int _spriteId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }
        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _exp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        private int _doubleExp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"doubleExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int doubleExp
        {
            get { return _doubleExp; }
            set { _doubleExp = value; }
        }
        private int _expState;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"expState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int expState
        {
            get { return _expState; }
            set { _expState = value; }
        }
        private int _currDoubleExpLimit;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"currDoubleExpLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currDoubleExpLimit
        {
            get { return _currDoubleExpLimit; }
            set { _currDoubleExpLimit = value; }
        }
        private int _levelRank = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"levelRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int levelRank
        {
            get { return _levelRank; }
            set { _levelRank = value; }
        }
        private float _transcendNum = default(float);
        /// <summary>
        /// transcendNum is an optional float with a default of 0, so 0 is omitted. Any other value
        /// costs five bytes: the one-byte tag 0x45 (field 8, fixed32) followed by four bytes of
        /// data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"transcendNum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float transcendNum
        {
            get { return _transcendNum; }
            set { _transcendNum = value; }
        }
        private int _roleCTime = default(int);
        /// <summary>
        /// Follows the same optional-zero rule as levelRank: 0 is omitted, and an absent tag 9
        /// reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"roleCTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleCTime
        {
            get { return _roleCTime; }
            set { _roleCTime = value; }
        }
        private int _roleLevelMTime = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"roleLevelMTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleLevelMTime
        {
            get { return _roleLevelMTime; }
            set { _roleLevelMTime = value; }
        }
        private int _expRatio = default(int);
        /// <summary>
        /// This is the last optional member. As with the others, a value of 0 is not written, and a
        /// reader that meets no tag 11 keeps the initializer's 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"expRatio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int expRatio
        {
            get { return _expRatio; }
            set { _expRatio = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
