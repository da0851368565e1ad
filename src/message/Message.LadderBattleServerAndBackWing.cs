/*
 * Declares protobuf-net data contracts that the serializer turns into Protocol Buffers bytes and
 * back, with no logic of their own. Each class keeps plain backing fields behind properties tagged
 * with ProtoMember numbers. On read, the serializer builds an instance through the parameterless
 * constructor, then sets scalars and appends to getter-only lists as each tag arrives. The classes
 * nest: SSendBackWingInfoMsg624 and SNewAddBackWingMsg625 carry BackWingInfo, which carries
 * FasionColorInfo, and LadderSeasonTeamInfo carries LadderHistoryInfo and AchievementUpdateInfo
 * lists. Every class keeps an extension object, so fields with numbers it does not declare survive
 * a read and a later rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LadderSeasonTeamInfo")]
    public partial class LadderSeasonTeamInfo : IExtensible
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor when reading, so
        /// every field starts at its initializer or CLR default before any wire value is applied.
        /// </summary>
        public LadderSeasonTeamInfo() { }

        private int _winCount;
        /// <summary>
        /// IsRequired makes the value always written, even when it is zero, so field 1 is present
        /// in every encoded message. It is encoded as a varint: 300 becomes the two bytes 0xAC
        /// 0x02, while any negative value takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"winCount", DataFormat = DataFormat.TwosComplement)]
        public int winCount
        {
            get { return _winCount; }
            set { _winCount = value; }
        }
        private int _seasonPoint;
        [ProtoMember(2, IsRequired = true, Name = @"seasonPoint", DataFormat = DataFormat.TwosComplement)]
        public int seasonPoint
        {
            get { return _seasonPoint; }
            set { _seasonPoint = value; }
        }
        private int _winMvpCount;
        [ProtoMember(3, IsRequired = true, Name = @"winMvpCount", DataFormat = DataFormat.TwosComplement)]
        public int winMvpCount
        {
            get { return _winMvpCount; }
            set { _winMvpCount = value; }
        }
        private int _failMvpCount;
        [ProtoMember(4, IsRequired = true, Name = @"failMvpCount", DataFormat = DataFormat.TwosComplement)]
        public int failMvpCount
        {
            get { return _failMvpCount; }
            set { _failMvpCount = value; }
        }
        private int _doubleKillCount;
        /// <summary>
        /// Optional with DefaultValue 0, so a zero count is left out when writing. A reader that
        /// finds no field 5 leaves the backing field at 0, which matches only because default(int)
        /// is also 0; keep the DefaultValue and the field's starting value in step.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"doubleKillCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int doubleKillCount
        {
            get { return _doubleKillCount; }
            set { _doubleKillCount = value; }
        }
        private int _tripleKillCount;
        [ProtoMember(6, IsRequired = false, Name = @"tripleKillCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int tripleKillCount
        {
            get { return _tripleKillCount; }
            set { _tripleKillCount = value; }
        }
        private int _fiveKillCount;
        [ProtoMember(7, IsRequired = false, Name = @"fiveKillCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fiveKillCount
        {
            get { return _fiveKillCount; }
            set { _fiveKillCount = value; }
        }
        private int _continueWinCount;
        /// <summary>
        /// Fields 8 to 13 go back to required after the optional 5 to 7. Peers match values by
        /// these numbers, not by property name or position, so renumbering breaks compatibility
        /// while renaming does not.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"continueWinCount", DataFormat = DataFormat.TwosComplement)]
        public int continueWinCount
        {
            get { return _continueWinCount; }
            set { _continueWinCount = value; }
        }
        private int _bePraiseCount;
        [ProtoMember(9, IsRequired = true, Name = @"bePraiseCount", DataFormat = DataFormat.TwosComplement)]
        public int bePraiseCount
        {
            get { return _bePraiseCount; }
            set { _bePraiseCount = value; }
        }
        private int _ladderGrade;
        [ProtoMember(10, IsRequired = true, Name = @"ladderGrade", DataFormat = DataFormat.TwosComplement)]
        public int ladderGrade
        {
            get { return _ladderGrade; }
            set { _ladderGrade = value; }
        }
        private int _ladderStar;
        [ProtoMember(11, IsRequired = true, Name = @"ladderStar", DataFormat = DataFormat.TwosComplement)]
        public int ladderStar
        {
            get { return _ladderStar; }
            set { _ladderStar = value; }
        }
        private int _ladderPoint;
        [ProtoMember(12, IsRequired = true, Name = @"ladderPoint", DataFormat = DataFormat.TwosComplement)]
        public int ladderPoint
        {
            get { return _ladderPoint; }
            set { _ladderPoint = value; }
        }
        private int _bestLadderGrade;
        [ProtoMember(13, IsRequired = true, Name = @"bestLadderGrade", DataFormat = DataFormat.TwosComplement)]
        public int bestLadderGrade
        {
            get { return _bestLadderGrade; }
            set { _bestLadderGrade = value; }
        }
        private readonly List<message.LadderHistoryInfo> _historyRecords = new List<message.LadderHistoryInfo>();
        /// <summary>
        /// The list is readonly and has no setter, so the deserializer appends each decoded entry
        /// to the existing list rather than replacing it. Reading into an instance that already
        /// holds entries therefore merges the old and new entries. An empty list writes nothing,
        /// and the property is never null.
        /// </summary>
        [ProtoMember(14, Name = @"historyRecords", DataFormat = DataFormat.Default)]
        public List<message.LadderHistoryInfo> historyRecords
        {
            get { return _historyRecords; }
        }

        private readonly List<message.AchievementUpdateInfo> _achievements = new List<message.AchievementUpdateInfo>();
        [ProtoMember(15, Name = @"achievements", DataFormat = DataFormat.Default)]
        public List<message.AchievementUpdateInfo> achievements
        {
            get { return _achievements; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Holds data for field numbers this class does not declare, created lazily when
        /// createIfMissing is true. Because it is written back on serialize, a message read from a
        /// peer with more fields keeps those fields when re-sent.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"CAutoSaveStateMsg615")]
    public partial class CAutoSaveStateMsg615 : IExtensible
    {
        public CAutoSaveStateMsg615() { }

        private readonly List<int> _autoStates = new List<int>();
        /// <summary>
        /// The list is not marked packed, so each int is written with its own tag: [1, 2] becomes
        /// 08 01 08 02, four bytes. Negative entries take ten bytes each.
        /// </summary>
        [ProtoMember(1, Name = @"autoStates", DataFormat = DataFormat.TwosComplement)]
        public List<int> autoStates
        {
            get { return _autoStates; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SSwitchToBattleServerMsg616")]
    public partial class SSwitchToBattleServerMsg616 : IExtensible
    {
        public SSwitchToBattleServerMsg616() { }

        private string _serverIp;
        /// <summary>
        /// A required length-prefixed UTF-8 string. It has no initializer, so on a new instance it
        /// stays null until set.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"serverIp", DataFormat = DataFormat.Default)]
        public string serverIp
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }
        private int _serverPort;
        /// <summary>
        /// A varint like the other ints: 8080 encodes as 0x90 0x3F, and values of 127 or less take
        /// a single byte.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"serverPort", DataFormat = DataFormat.TwosComplement)]
        public int serverPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }
        /// <summary>
        /// Both the initializer and DefaultValue are the empty string, so an empty token is not
        /// written, and a message without field 3 reads back as "" rather than null.
        /// </summary>
        private string _token = "";
        [ProtoMember(3, IsRequired = false, Name = @"token", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SReplaceEquipIdMsg617")]
    public partial class SReplaceEquipIdMsg617 : IExtensible
    {
        public SReplaceEquipIdMsg617() { }

        private string _putOnEquipId;
        /// <summary>
        /// Only putOnEquipId is required here. replaceEquipId and pos are optional and are omitted
        /// on the wire when they hold "" and 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"putOnEquipId", DataFormat = DataFormat.Default)]
        public string putOnEquipId
        {
            get { return _putOnEquipId; }
            set { _putOnEquipId = value; }
        }
        private string _replaceEquipId = "";
        [ProtoMember(2, IsRequired = false, Name = @"replaceEquipId", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string replaceEquipId
        {
            get { return _replaceEquipId; }
            set { _replaceEquipId = value; }
        }
        /// <summary>
        /// The explicit default(int) initializer is 0, the same as DefaultValue, so an omitted pos
        /// and a pos sent as 0 read back the same.
        /// </summary>
        private int _pos = default(int);
        [ProtoMember(3, IsRequired = false, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"CRepairAntiqueMsg618")]
    public partial class CRepairAntiqueMsg618 : IExtensible
    {
        public CRepairAntiqueMsg618() { }

        private string _antiqueId;
        /// <summary>
        /// The request's bagType is optional with a default of 0, unlike the required bagType in
        /// SrepairAntiqueResultMsg619. A 0 here is not written, while the result message always
        /// writes it.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"antiqueId", DataFormat = DataFormat.Default)]
        public string antiqueId
        {
            get { return _antiqueId; }
            set { _antiqueId = value; }
        }
        private int _bagType = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"bagType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bagType
        {
            get { return _bagType; }
            set { _bagType = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SrepairAntiqueResultMsg619")]
    public partial class SrepairAntiqueResultMsg619 : IExtensible
    {
        public SrepairAntiqueResultMsg619() { }

        private string _antiqueId;
        [ProtoMember(1, IsRequired = true, Name = @"antiqueId", DataFormat = DataFormat.Default)]
        public string antiqueId
        {
            get { return _antiqueId; }
            set { _antiqueId = value; }
        }
        private int _bagType;
        /// <summary>
        /// Same name and number as the request's bagType, but required, so 0 is still sent. Code
        /// that copies a request into a result must set it explicitly, because nothing here carries
        /// it across.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"bagType", DataFormat = DataFormat.TwosComplement)]
        public int bagType
        {
            get { return _bagType; }
            set { _bagType = value; }
        }
        private float _repairIntegrity;
        /// <summary>
        /// A float is always written as four little-endian IEEE 754 bytes under wire type 5. Its
        /// value goes out unchanged: 0.5 is exact, while 0.1 arrives as the nearest float, about
        /// 0.100000001.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"repairIntegrity", DataFormat = DataFormat.FixedSize)]
        public float repairIntegrity
        {
            get { return _repairIntegrity; }
            set { _repairIntegrity = value; }
        }
        private bool _result;
        /// <summary>
        /// A bool is written as a one-byte varint, 0 or 1. Because the field is required, false is
        /// still present on the wire.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"CRequestLadderCampAllPointsMsg620")]
    public partial class CRequestLadderCampAllPointsMsg620 : IExtensible
    {
        public CRequestLadderCampAllPointsMsg620() { }
        /// <summary>
        /// The class declares no fields, so an instance without extension data serializes to an
        /// empty payload. Nothing in the bytes can tell it apart from another empty message, so
        /// whatever identifies it has to travel outside this payload.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SSendLadderCampAllPointsMsg621")]
    public partial class SSendLadderCampAllPointsMsg621 : IExtensible
    {
        public SSendLadderCampAllPointsMsg621() { }

        private readonly List<message.LanderBattlePointList> _campPoints = new List<message.LanderBattlePointList>();
        /// <summary>
        /// Each LanderBattlePointList entry is written as its own length-delimited record under
        /// field 1. An empty list produces no bytes, and deserializing appends to the existing
        /// entries.
        /// </summary>
        [ProtoMember(1, Name = @"campPoints", DataFormat = DataFormat.Default)]
        public List<message.LanderBattlePointList> campPoints
        {
            get { return _campPoints; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"CReplaceBackWingMsg622")]
    public partial class CReplaceBackWingMsg622 : IExtensible
    {
        public CReplaceBackWingMsg622() { }

        private int _backId;
        /// <summary>
        /// Both ints are required, so backId and type are always sent, even when they are 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"backId", DataFormat = DataFormat.TwosComplement)]
        public int backId
        {
            get { return _backId; }
            set { _backId = value; }
        }
        private int _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SReplaceBackWingResultMsg623")]
    public partial class SReplaceBackWingResultMsg623 : IExtensible
    {
        public SReplaceBackWingResultMsg623() { }

        private int _backWingId;
        /// <summary>
        /// The numbering differs from CReplaceBackWingMsg622: here type is field 3 and result takes
        /// field 2. Code mapping between the two classes must go by property, not by field number.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"backWingId", DataFormat = DataFormat.TwosComplement)]
        public int backWingId
        {
            get { return _backWingId; }
            set { _backWingId = value; }
        }
        private bool _result;
        [ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private int _type;
        [ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SSendBackWingInfoMsg624")]
    public partial class SSendBackWingInfoMsg624 : IExtensible
    {
        public SSendBackWingInfoMsg624() { }

        private readonly List<message.BackWingInfo> _info = new List<message.BackWingInfo>();
        /// <summary>
        /// All three lists hold BackWingInfo and differ only by field number (1, 2, 3). A reader
        /// sorts entries into lists purely by tag, so moving an item between lists changes only the
        /// tag it is written under.
        /// </summary>
        [ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
        public List<message.BackWingInfo> info
        {
            get { return _info; }
        }

        private readonly List<message.BackWingInfo> _fasionInfo = new List<message.BackWingInfo>();
        [ProtoMember(2, Name = @"fasionInfo", DataFormat = DataFormat.Default)]
        public List<message.BackWingInfo> fasionInfo
        {
            get { return _fasionInfo; }
        }

        private readonly List<message.BackWingInfo> _weaponInfo = new List<message.BackWingInfo>();
        [ProtoMember(3, Name = @"weaponInfo", DataFormat = DataFormat.Default)]
        public List<message.BackWingInfo> weaponInfo
        {
            get { return _weaponInfo; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"BackWingInfo")]
    public partial class BackWingInfo : IExtensible
    {
        public BackWingInfo() { }

        private int _backId;
        [ProtoMember(1, IsRequired = true, Name = @"backId", DataFormat = DataFormat.TwosComplement)]
        public int backId
        {
            get { return _backId; }
            set { _backId = value; }
        }
        private long _limitTime;
        /// <summary>
        /// A long written as a varint: non-negative values up to 2^63-1 take at most nine bytes,
        /// and negative values take ten.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"limitTime", DataFormat = DataFormat.TwosComplement)]
        public long limitTime
        {
            get { return _limitTime; }
            set { _limitTime = value; }
        }
        private int _level;
        [ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private readonly List<message.FasionColorInfo> _fasionColorInfo = new List<message.FasionColorInfo>();
        /// <summary>
        /// Each BackWingInfo carries its own list of FasionColorInfo entries, written inside that
        /// BackWingInfo's length-delimited record. An empty list adds no bytes.
        /// </summary>
        [ProtoMember(4, Name = @"fasionColorInfo", DataFormat = DataFormat.Default)]
        public List<message.FasionColorInfo> fasionColorInfo
        {
            get { return _fasionColorInfo; }
        }

        private int _currColorId;
        /// <summary>
        /// currColorId is a plain required int. Nothing in this class checks that it matches any id
        /// in fasionColorInfo.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"currColorId", DataFormat = DataFormat.TwosComplement)]
        public int currColorId
        {
            get { return _currColorId; }
            set { _currColorId = value; }
        }
        private bool _isCurr;
        /// <summary>
        /// Required, so a false isCurr is written explicitly as 0.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"isCurr", DataFormat = DataFormat.Default)]
        public bool isCurr
        {
            get { return _isCurr; }
            set { _isCurr = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"FasionColorInfo")]
    public partial class FasionColorInfo : IExtensible
    {
        public FasionColorInfo() { }

        private int _id;
        /// <summary>
        /// All three ints are required, so every FasionColorInfo written carries id, upColorId and
        /// downColorId, even when they are 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _upColorId;
        [ProtoMember(2, IsRequired = true, Name = @"upColorId", DataFormat = DataFormat.TwosComplement)]
        public int upColorId
        {
            get { return _upColorId; }
            set { _upColorId = value; }
        }
        private int _downColorId;
        [ProtoMember(3, IsRequired = true, Name = @"downColorId", DataFormat = DataFormat.TwosComplement)]
        public int downColorId
        {
            get { return _downColorId; }
            set { _downColorId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SNewAddBackWingMsg625")]
    public partial class SNewAddBackWingMsg625 : IExtensible
    {
        public SNewAddBackWingMsg625() { }

        private message.BackWingInfo _info;
        /// <summary>
        /// A required nested message with no initializer, so info is null on a new instance until
        /// it is set. On read, the nested bytes are decoded through BackWingInfo's own contract
        /// into a new instance.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
        public message.BackWingInfo info
        {
            get { return _info; }
            set { _info = value; }
        }
        private int _type;
        /// <summary>
        /// Required, so type is always written, including when it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
