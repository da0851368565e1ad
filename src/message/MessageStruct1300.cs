#pragma warning disable CS1591, CS0612, CS3021
namespace message
{
    /// <summary>
    /// A message with a repeated FirstRechageInfo list and an optional int. ProtoContract Name sets
    /// the contract name protobuf-net uses for this type; it matches the class name. Serializable
    /// only opts the type into .NET runtime formatters and has no effect on protobuf encoding.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SUpdateFirstRechargeInfoMsg1306")]
    [global::System.Serializable]
    public class SUpdateFirstRechargeInfoMsg1306 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net calls this parameterless constructor to create the instance it fills during
        /// deserialization, so field initializers such as the list below run before any wire data
        /// is applied.
        /// </summary>
        public SUpdateFirstRechargeInfoMsg1306() { }

        /// <summary>
        /// Repeated field 1. The list is readonly and exposed without a setter, so protobuf-net
        /// adds decoded items to this same instance instead of replacing it. Decoding into an
        /// object that already holds items therefore appends to them. An empty list writes no bytes
        /// at all, and a reader sees an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.FirstRechageInfo> _info = new global::System.Collections.Generic.List<message.FirstRechageInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.FirstRechageInfo> info
        {
            get { return _info; }
        }

        private int _type;
        /// <summary>
        /// Optional field 2, written as a varint. Because IsRequired is false and DefaultValue is
        /// 0, protobuf-net omits the field when type is 0. A reader that gets no field 2 keeps the
        /// field's initial 0, so "sent as 0" and "not sent" look the same. For example, type = 3
        /// encodes as key byte 0x10 ((2 &lt;&lt; 3) | 0) then 0x03.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Lazily created store for fields whose tags this class doesn't declare. It stays null
        /// until protobuf-net meets an unknown field or asks for it with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible member. Extensible.GetExtensionObject creates the backing extension
        /// only when createIfMissing is true and the field is still null, then returns it. This
        /// lets unknown fields read on decode be written back on encode.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One player row in a union battle ranking, reused by several messages below as list items and
    /// as single fields. Tags 1 to 5 are required and the other twenty-four are optional. Most
    /// values are varint ints; isOnline is a bool and newBattlePoint is a fixed-size float.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"UnionBattleRankInfo")]
    [global::System.Serializable]
    public class UnionBattleRankInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Needed by protobuf-net to build rows when it decodes any of the lists or single fields
        /// that hold this type.
        /// </summary>
        public UnionBattleRankInfo() { }

        private int _roleId;
        /// <summary>
        /// IsRequired = true makes protobuf-net write this field even when it is 0, so a roleId of
        /// 0 still costs two bytes: key 0x08 and value 0x00. TwosComplement means a plain varint,
        /// so a negative value is sign-extended and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _point;
        /// <summary>
        /// Required like roleId, so it is written on every encode regardless of value. For example,
        /// point = 300 encodes as key 0x10 then varint 0xAC 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int point
        {
            get { return _point; }
            set { _point = value; }
        }
        private int _killNum;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"killNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int killNum
        {
            get { return _killNum; }
            set { _killNum = value; }
        }
        private int _rank;
        /// <summary>
        /// Required varint. A rank of 1 encodes as key 0x20 ((4 &lt;&lt; 3) | 0) then 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        /// <summary>
        /// No initializer, so a newly built row holds null here until name is set or field 5 is
        /// decoded. Unlike unionName, this required string has no empty-string default.
        /// </summary>
        private string _name;
        /// <summary>
        /// Required length-prefixed UTF-8 string. For example, "Ab" encodes as key 0x2A ((5
        /// &lt;&lt; 3) | 2), length 0x02, then the two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _level;
        /// <summary>
        /// From here on, most int fields follow the same rule: optional, default 0, omitted from
        /// the output when equal to 0, and left at 0 when absent on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _peakLevel;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int peakLevel
        {
            get { return _peakLevel; }
            set { _peakLevel = value; }
        }
        private int _sex;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        private int _career;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int career
        {
            get { return _career; }
            set { _career = value; }
        }
        private int _unionId;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }
        private int _helpKillNum;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"helpKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int helpKillNum
        {
            get { return _helpKillNum; }
            set { _helpKillNum = value; }
        }
        /// <summary>
        /// Nested message field. A null avatar is not written, and a reader that gets no field 12
        /// leaves avatar null, so code that reads it must handle null.
        /// </summary>
        private message.Avatar _avatar;
        /// <summary>
        /// DataFormat.Default on a message type means a length-delimited embedded message: key 0x62
        /// ((12 &lt;&lt; 3) | 2), a length varint, then the Avatar bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.Avatar avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        /// <summary>
        /// Initialized to "" so that it matches the DefaultValue below. An empty unionName is then
        /// not written, and a decoded row with no field 13 reads back as "" rather than null.
        /// </summary>
        private string _unionName = "";
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }
        private int _markIndex;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"markIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int markIndex
        {
            get { return _markIndex; }
            set { _markIndex = value; }
        }
        private int _currMountId;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"currMountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currMountId
        {
            get { return _currMountId; }
            set { _currMountId = value; }
        }
        private int _ghostPetModelId;
        /// <summary>
        /// Tags 16 and above need a two-byte key in protobuf. Field 16 as a varint has key (16
        /// &lt;&lt; 3) | 0 = 128, which encodes as 0x80 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"ghostPetModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ghostPetModelId
        {
            get { return _ghostPetModelId; }
            set { _ghostPetModelId = value; }
        }
        private int _mvpCount;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"mvpCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mvpCount
        {
            get { return _mvpCount; }
            set { _mvpCount = value; }
        }
        private int _battlePower;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battlePower
        {
            get { return _battlePower; }
            set { _battlePower = value; }
        }
        /// <summary>
        /// Repeated int field 19, readonly and without a setter like the other lists. IsPacked is
        /// not set, so each element is written with its own key. For example, [5, 7] encodes as
        /// 0x98 0x01 0x05 0x98 0x01 0x07.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _commendIds = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(19, Name = @"commendIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> commendIds
        {
            get { return _commendIds; }
        }

        private int _battlePoint;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"battlePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battlePoint
        {
            get { return _battlePoint; }
            set { _battlePoint = value; }
        }
        private bool _isOnline;
        /// <summary>
        /// bool field written as a varint 0 or 1. With default false, only true is sent, as key
        /// 0xA8 0x01 then 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"isOnline", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isOnline
        {
            get { return _isOnline; }
            set { _isOnline = value; }
        }
        private int _powerRankLevel;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        private int _killRoleNum;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"killRoleNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killRoleNum
        {
            get { return _killRoleNum; }
            set { _killRoleNum = value; }
        }
        private int _killTowerNum;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"killTowerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killTowerNum
        {
            get { return _killTowerNum; }
            set { _killTowerNum = value; }
        }
        private int _killMonsterNum;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"killMonsterNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killMonsterNum
        {
            get { return _killMonsterNum; }
            set { _killMonsterNum = value; }
        }
        private int _getAllTowerPoint;
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"getAllTowerPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int getAllTowerPoint
        {
            get { return _getAllTowerPoint; }
            set { _getAllTowerPoint = value; }
        }
        private int _pickNum;
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"pickNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pickNum
        {
            get { return _pickNum; }
            set { _pickNum = value; }
        }
        private int _isMvp;
        /// <summary>
        /// Stored as an int, not a bool, so any varint value passes through unchanged. Only 0 is
        /// omitted from the output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"isMvp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isMvp
        {
            get { return _isMvp; }
            set { _isMvp = value; }
        }
        private float _newBattlePoint;
        /// <summary>
        /// FixedSize on a float means protobuf wire type 5: four little-endian bytes after the key.
        /// Field 29 has key (29 &lt;&lt; 3) | 5 = 237, encoded as 0xED 0x01, so a non-zero value
        /// costs six bytes. A value of 0.0f equals the default and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"newBattlePoint", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float newBattlePoint
        {
            get { return _newBattlePoint; }
            set { _newBattlePoint = value; }
        }
        /// <summary>
        /// Same extension store as in the other contracts. It is kept per row, so unknown fields in
        /// one list item stay with that item.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries only a repeated list of UnionBattleRankInfo rows in field 1. An empty list encodes
    /// to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SSendUnionBattleRankMsg1307")]
    [global::System.Serializable]
    public class SSendUnionBattleRankMsg1307 : global::ProtoBuf.IExtensible
    {
        public SSendUnionBattleRankMsg1307() { }

        /// <summary>
        /// Each row is written as its own length-delimited field 1 entry, in list order. Decoding
        /// appends rows in the order they arrive, so list order is kept across a round trip.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.UnionBattleRankInfo> _rankInfo = new global::System.Collections.Generic.List<message.UnionBattleRankInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"rankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.UnionBattleRankInfo> rankInfo
        {
            get { return _rankInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two required ints. Both are always written, so even a 0 to 0 score encodes to four bytes:
    /// 0x08 0x00 0x10 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SUpdateUnionBattlePointMsg1308")]
    [global::System.Serializable]
    public class SUpdateUnionBattlePointMsg1308 : global::ProtoBuf.IExtensible
    {
        public SUpdateUnionBattlePointMsg1308() { }

        private int _ownerPoint;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ownerPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerPoint
        {
            get { return _ownerPoint; }
            set { _ownerPoint = value; }
        }
        private int _enemyPoint;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"enemyPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int enemyPoint
        {
            get { return _enemyPoint; }
            set { _enemyPoint = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Request-style contract: a required listType and an optional isAll. When isAll is 0 only
    /// field 1 is sent.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CRequestUnionBattlePointList1309")]
    [global::System.Serializable]
    public class CRequestUnionBattlePointList1309 : global::ProtoBuf.IExtensible
    {
        public CRequestUnionBattlePointList1309() { }

        private int _listType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"listType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int listType
        {
            get { return _listType; }
            set { _listType = value; }
        }
        private int _isAll;
        /// <summary>
        /// Optional varint at tag 2. In SDemonTowerKillList1310 the isAll field uses tag 4 instead,
        /// so the two types don't share tag numbers for it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isAll", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isAll
        {
            get { return _isAll; }
            set { _isAll = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds a required listType, a repeated list of UnionBattleRankInfo rows, one optional extra
    /// row in myself, and an optional isAll. Its listType is tag 1, the same tag
    /// CRequestUnionBattlePointList1309 uses for its listType.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SDemonTowerKillList1310")]
    [global::System.Serializable]
    public class SDemonTowerKillList1310 : global::ProtoBuf.IExtensible
    {
        public SDemonTowerKillList1310() { }

        private int _listType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"listType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int listType
        {
            get { return _listType; }
            set { _listType = value; }
        }
        /// <summary>
        /// Rows decoded from field 2 are appended to this readonly list. The field is never
        /// replaced, so it is never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.UnionBattleRankInfo> _killInfos = new global::System.Collections.Generic.List<message.UnionBattleRankInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"killInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.UnionBattleRankInfo> killInfos
        {
            get { return _killInfos; }
        }

        /// <summary>
        /// Optional nested row. It stays null when field 3 is absent. Without reference tracking,
        /// protobuf-net writes the object in full here even if the same instance also sits in
        /// killInfos, and a decode yields two separate objects.
        /// </summary>
        private message.UnionBattleRankInfo _myself;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"myself", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.UnionBattleRankInfo myself
        {
            get { return _myself; }
            set { _myself = value; }
        }
        private int _isAll;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"isAll", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isAll
        {
            get { return _isAll; }
            set { _isAll = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two required values: a state int and a long end time. Both are written on every encode.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SUpdateUnionBattleStateMsg1311")]
    [global::System.Serializable]
    public class SUpdateUnionBattleStateMsg1311 : global::ProtoBuf.IExtensible
    {
        public SUpdateUnionBattleStateMsg1311() { }

        private int _battleState;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battleState
        {
            get { return _battleState; }
            set { _battleState = value; }
        }
        private long _stateEndTime;
        /// <summary>
        /// A long written as a varint, so a small positive value stays short, while any negative
        /// value takes ten bytes. For example, 1000 encodes as key 0x10 then 0xE8 0x07.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long stateEndTime
        {
            get { return _stateEndTime; }
            set { _stateEndTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Entry data for a union battle. Fields 1 to 5 are required: two names, two point values and
    /// an end time. A repeated leader skill list and three optional values follow.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SEnterUnionBattleMsg1312")]
    [global::System.Serializable]
    public class SEnterUnionBattleMsg1312 : global::ProtoBuf.IExtensible
    {
        public SEnterUnionBattleMsg1312() { }

        /// <summary>
        /// Required string with no initializer. It is null on a fresh instance until it is set or
        /// field 1 is decoded.
        /// </summary>
        private string _ownerUnionName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ownerUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ownerUnionName
        {
            get { return _ownerUnionName; }
            set { _ownerUnionName = value; }
        }
        private int _ownerPoint;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ownerPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerPoint
        {
            get { return _ownerPoint; }
            set { _ownerPoint = value; }
        }
        private string _enemyUnionName;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"enemyUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string enemyUnionName
        {
            get { return _enemyUnionName; }
            set { _enemyUnionName = value; }
        }
        private int _enemyPoint;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"enemyPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int enemyPoint
        {
            get { return _enemyPoint; }
            set { _enemyPoint = value; }
        }
        private long _battleEndTime;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"battleEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long battleEndTime
        {
            get { return _battleEndTime; }
            set { _battleEndTime = value; }
        }
        /// <summary>
        /// Repeated embedded UnionBattleLeaderSkill messages under tag 6. Decoding appends to this
        /// list, and an empty list sends nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.UnionBattleLeaderSkill> _leaderSkill = new global::System.Collections.Generic.List<message.UnionBattleLeaderSkill>();
        [global::ProtoBuf.ProtoMember(6, Name = @"leaderSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.UnionBattleLeaderSkill> leaderSkill
        {
            get { return _leaderSkill; }
        }

        /// <summary>
        /// Unlike battleEndTime, the begin time is optional. A value of 0 is omitted, and a reader
        /// can't tell 0 from absent.
        /// </summary>
        private long _battleBeginTime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"battleBeginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long battleBeginTime
        {
            get { return _battleBeginTime; }
            set { _battleBeginTime = value; }
        }
        private int _ownerUnionId;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"ownerUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ownerUnionId
        {
            get { return _ownerUnionId; }
            set { _ownerUnionId = value; }
        }
        /// <summary>
        /// An int with default 0. Only a non-zero value is sent.
        /// </summary>
        private int _isOpenBalance;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"isOpenBalance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isOpenBalance
        {
            get { return _isOpenBalance; }
            set { _isOpenBalance = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// End-of-battle result. It holds a required winUnionId, two ranking lists, three optional
    /// single rows, a repeated ItemInfo list and two optional ids.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SEndUnionBattleRewardMsg1313")]
    [global::System.Serializable]
    public class SEndUnionBattleRewardMsg1313 : global::ProtoBuf.IExtensible
    {
        public SEndUnionBattleRewardMsg1313() { }

        private int _winUnionId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"winUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int winUnionId
        {
            get { return _winUnionId; }
            set { _winUnionId = value; }
        }
        /// <summary>
        /// Repeated field 2. Its rows are kept apart from enemyRankList only by tag number: field 2
        /// items go here and field 3 items go to enemyRankList.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.UnionBattleRankInfo> _ownerRankList = new global::System.Collections.Generic.List<message.UnionBattleRankInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"ownerRankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.UnionBattleRankInfo> ownerRankList
        {
            get { return _ownerRankList; }
        }

        private readonly global::System.Collections.Generic.List<message.UnionBattleRankInfo> _enemyRankList = new global::System.Collections.Generic.List<message.UnionBattleRankInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = @"enemyRankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.UnionBattleRankInfo> enemyRankList
        {
            get { return _enemyRankList; }
        }

        /// <summary>
        /// Optional embedded rows at tags 4 to 6, each null when absent. Without reference
        /// tracking, a row that is also in a list is written again in full and decodes as a
        /// separate object, so comparing by reference after a decode finds no match.
        /// </summary>
        private message.UnionBattleRankInfo _mvpInfo;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mvpInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.UnionBattleRankInfo mvpInfo
        {
            get { return _mvpInfo; }
            set { _mvpInfo = value; }
        }
        private message.UnionBattleRankInfo _maxPointInfo;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"maxPointInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.UnionBattleRankInfo maxPointInfo
        {
            get { return _maxPointInfo; }
            set { _maxPointInfo = value; }
        }
        private message.UnionBattleRankInfo _maxKillInfo;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"maxKillInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.UnionBattleRankInfo maxKillInfo
        {
            get { return _maxKillInfo; }
            set { _maxKillInfo = value; }
        }
        /// <summary>
        /// Repeated embedded ItemInfo messages under tag 7, appended on decode like the other
        /// get-only lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.ItemInfo> _roleAward = new global::System.Collections.Generic.List<message.ItemInfo>();
        [global::ProtoBuf.ProtoMember(7, Name = @"roleAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.ItemInfo> roleAward
        {
            get { return _roleAward; }
        }

        /// <summary>
        /// Optional ids, omitted when 0. They are plain ints alongside the optional row objects
        /// above, and the code doesn't tie them to those rows.
        /// </summary>
        private int _killMostId;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"killMostId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killMostId
        {
            get { return _killMostId; }
            set { _killMostId = value; }
        }
        private int _pointMostId;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"pointMostId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pointMostId
        {
            get { return _pointMostId; }
            set { _pointMostId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Nested item of SEnterUnionBattleMsg1312.leaderSkill, with two required ints. Both are
    /// written even when 0, so each item is at least four bytes plus its length prefix inside the
    /// parent.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"UnionBattleLeaderSkill")]
    [global::System.Serializable]
    public class UnionBattleLeaderSkill : global::ProtoBuf.IExtensible
    {
        public UnionBattleLeaderSkill() { }

        private int _skillIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"skillIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skillIndex
        {
            get { return _skillIndex; }
            set { _skillIndex = value; }
        }
        private int _useCd;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"useCd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int useCd
        {
            get { return _useCd; }
            set { _useCd = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Single required int, so a value of 0 still encodes as 0x08 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CUnionLeaderUseBattleSkillMsg1314")]
    [global::System.Serializable]
    public class CUnionLeaderUseBattleSkillMsg1314 : global::ProtoBuf.IExtensible
    {
        public CUnionLeaderUseBattleSkillMsg1314() { }

        private int _useIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"useIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int useIndex
        {
            get { return _useIndex; }
            set { _useIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two required ints. It shares the field name useIndex and tag 1 with
    /// CUnionLeaderUseBattleSkillMsg1314, and useCd at tag 2 mirrors UnionBattleLeaderSkill.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SUnionLeaderUseBattleSkillResultMsg1315")]
    [global::System.Serializable]
    public class SUnionLeaderUseBattleSkillResultMsg1315 : global::ProtoBuf.IExtensible
    {
        public SUnionLeaderUseBattleSkillResultMsg1315() { }

        private int _useIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"useIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int useIndex
        {
            get { return _useIndex; }
            set { _useIndex = value; }
        }
        private int _useCd;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"useCd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int useCd
        {
            get { return _useCd; }
            set { _useCd = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Single required int at tag 1. A value of 0 is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CGetVLineInfoMsg1316")]
    [global::System.Serializable]
    public class CGetVLineInfoMsg1316 : global::ProtoBuf.IExtensible
    {
        public CGetVLineInfoMsg1316() { }

        private int _worldId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldId
        {
            get { return _worldId; }
            set { _worldId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two required ints followed by a repeated int list.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"SVLineInfoMsg1317")]
    [global::System.Serializable]
    public class SVLineInfoMsg1317 : global::ProtoBuf.IExtensible
    {
        public SVLineInfoMsg1317() { }

        private int _worldId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldId
        {
            get { return _worldId; }
            set { _worldId = value; }
        }
        private int _currVLine;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"currVLine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currVLine
        {
            get { return _currVLine; }
            set { _currVLine = value; }
        }
        /// <summary>
        /// Repeated non-packed varint list under tag 3. Each element gets its own key byte 0x18.
        /// For example, [0, 2] encodes as 0x18 0x00 0x18 0x02, and an empty list adds nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _states = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name = @"states", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> states
        {
            get { return _states; }
        }

        /// <summary>
        /// Unknown-field store, as in every contract above, so fields this class doesn't declare
        /// survive a decode and re-encode.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021
