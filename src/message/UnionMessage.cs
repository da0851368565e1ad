/*
 * Declares protobuf-net contracts for union data: plain records (UnionDynamicInfo,
 * UnionDetailInfo, UnionLogInfo, UnionActivityInfo) and request and response messages that carry
 * them or a few scalars. Each class keeps private backing fields behind properties whose
 * ProtoMember attributes set the wire field number, the schema name and the encoding, and
 * protobuf-net reads and writes instances from those attributes alone. Records nest:
 * UnionDetailInfo holds a UnionDynamicInfo, SResponseUnionInfoMsg347 holds a UnionDetailInfo, and
 * SResponseUnionDynamicInfoMsg349 holds a UnionDynamicInfo directly. Every class implements
 * IExtensible, so fields it does not declare are kept in extensionObject and written back out.
 * Warnings about missing XML docs, obsolete members and CLS attributes are switched off for the
 * whole file.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace message {
  
  #region Messages
  /// <summary>
  /// Record of a union's changing figures, sent on its own in SResponseUnionDynamicInfoMsg349 and
  /// inside UnionDetailInfo. Fields 1, 2, 4, 5, 6 and 8 are required and always written. The other
  /// scalars are optional and left out when they equal their default.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"UnionDynamicInfo")]
  [global::System.Serializable]
  public class UnionDynamicInfo : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Has no initializer, so it stays null until it is set or read. This differs from
    /// _impeachmentName, which starts as an empty string.
    /// </summary>
    private string _uninoNotice;
    /// <summary>
    /// Starts as "" to match the DefaultValue("") on impeachmentName. An unset name is then left
    /// out on write and comes back as "" rather than null.
    /// </summary>
    private string _impeachmentName = "";
    private int _battlePower;
    private int _charmNum;
    private int _money;
    private int _activeNum;
    private int _memberNum;
    private int _boomNum;
    private int _curMemberNum;
    /// <summary>
    /// Readonly and exposed without a setter, so protobuf-net fills it by calling Add on this same
    /// list. Merging a second payload into an existing instance therefore appends to the flags
    /// already held and does not replace them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionWarFlagInfo> _warFlagInfo = new global::System.Collections.Generic.List<UnionWarFlagInfo>();
    private int _ticket;
    private int _level;
    private int _dayActiveNum;
    private int _preserveMoney;
    private int _dayLoginRoleNum;
    private int _weekActiveNum;
    private int _unionGold;
    /// <summary>
    /// The only 64-bit field in the file. It is still written as a varint, so values near zero stay
    /// short on the wire.
    /// </summary>
    private long _impeachmentEndTime;
    /// <summary>
    /// Stays null until GetExtensionObject is called with createIfMissing true, for example when
    /// unknown fields arrive during a read.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Because IsRequired is true, this field is written even when it holds its default. The schema
    /// name keeps the spelling "uninoNotice", and a peer matching by name must use that same
    /// spelling.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uninoNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string uninoNotice
    {
      get { return _uninoNotice; }
      set { _uninoNotice = value; }
    }

    /// <summary>
    /// TwosComplement writes the int as a plain varint. A negative value therefore takes ten bytes
    /// on the wire, while small positive values take one or two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }

    /// <summary>
    /// IsRequired false together with DefaultValue(0) means a value of 0 is not written. A reader
    /// that finds the field absent leaves its field at 0, so 0 and "not sent" look the same on the
    /// receiving side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"charmNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int charmNum
    {
      get { return _charmNum; }
      set { _charmNum = value; }
    }

    /// <summary>
    /// Required, so a value of 0 is still written, unlike the optional fields around it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money
    {
      get { return _money; }
      set { _money = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"activeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activeNum
    {
      get { return _activeNum; }
      set { _activeNum = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"memberNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int memberNum
    {
      get { return _memberNum; }
      set { _memberNum = value; }
    }

    /// <summary>
    /// Optional with default 0, like charmNum: a zero is skipped on write and comes back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"boomNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int boomNum
    {
      get { return _boomNum; }
      set { _boomNum = value; }
    }

    /// <summary>
    /// Required like memberNum, and sent next to it as its own field 8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"curMemberNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curMemberNum
    {
      get { return _curMemberNum; }
      set { _curMemberNum = value; }
    }

    /// <summary>
    /// Field number 25 sits out of sequence between fields 8 and 9. The wire format identifies
    /// fields by number, so the position in the class does not matter, but any peer must also use
    /// tag 25. There is no setter, and the list is populated by Add.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, Name=@"warFlagInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionWarFlagInfo> warFlagInfo
    {
      get { return _warFlagInfo; }
    }

    /// <summary>
    /// The numbering carries on from 9 here, after the out-of-order tag 25 above.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ticket
    {
      get { return _ticket; }
      set { _ticket = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"dayActiveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dayActiveNum
    {
      get { return _dayActiveNum; }
      set { _dayActiveNum = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"preserveMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int preserveMoney
    {
      get { return _preserveMoney; }
      set { _preserveMoney = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"dayLoginRoleNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dayLoginRoleNum
    {
      get { return _dayLoginRoleNum; }
      set { _dayLoginRoleNum = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"weekActiveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int weekActiveNum
    {
      get { return _weekActiveNum; }
      set { _weekActiveNum = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"unionGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionGold
    {
      get { return _unionGold; }
      set { _unionGold = value; }
    }

    /// <summary>
    /// DefaultValue("") pairs with the "" initializer of _impeachmentName. An empty name is omitted
    /// on write, and the property never returns null unless it is assigned null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"impeachmentName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string impeachmentName
    {
      get { return _impeachmentName; }
      set { _impeachmentName = value; }
    }

    /// <summary>
    /// A value of 0 is left out on write because of DefaultValue(default(long)).
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"impeachmentEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long impeachmentEndTime
    {
      get { return _impeachmentEndTime; }
      set { _impeachmentEndTime = value; }
    }
  
    /// <summary>
    /// Explicit IExtensible implementation that hands the field by ref to
    /// Extensible.GetExtensionObject. That helper creates the storage only when createIfMissing is
    /// true and otherwise returns what is already there, possibly null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message carrying a union name plus optional position, head info and note. Only uninoName is
  /// required.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CCreateUnionMsg346")]
  [global::System.Serializable]
  public class CCreateUnionMsg346 : global::ProtoBuf.IExtensible {
    
    private string _uninoName;
    private int _position;
    /// <summary>
    /// Null by default. With DefaultValue(null) on headInfo, a null value is not written, and a
    /// reader that gets no field 3 leaves it null, so consumers must check for null.
    /// </summary>
    private UnionHeadInfo _headInfo;
    private string _note = "";
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uninoName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string uninoName
    {
      get { return _uninoName; }
      set { _uninoName = value; }
    }

    /// <summary>
    /// Optional with default 0, so position 0 is omitted and indistinguishable from an unsent
    /// position.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"headInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionHeadInfo headInfo
    {
      get { return _headInfo; }
      set { _headInfo = value; }
    }

    /// <summary>
    /// Initialised to "" to match DefaultValue(""), so an empty note is not written and reads back
    /// as "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"note", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string note
    {
      get { return _note; }
      set { _note = value; }
    }
    /// <summary>
    /// Same extension hookup as in UnionDynamicInfo, backed by this instance's own extensionObject.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Fuller union record that wraps a required UnionDynamicInfo together with identity, leadership,
  /// building and role-id lists. It is the payload of SResponseUnionInfoMsg347.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"UnionDetailInfo")]
  [global::System.Serializable]
  public class UnionDetailInfo : global::ProtoBuf.IExtensible {
    
    private int _unionId;
    private string _unionName;
    private int _campId;
    private int _unionType;
    /// <summary>
    /// Required nested message. It has no initializer, so it is null until assigned or read from
    /// field 5.
    /// </summary>
    private UnionDynamicInfo _dynamicInfo;
    private int _myJob;
    private int _chairmanRoleId;
    /// <summary>
    /// Repeated int with no IsPacked setting. protobuf-net writes each element as its own tagged
    /// varint, and peers must read it as unpacked.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _viceChairmanRoleIds = new global::System.Collections.Generic.List<int>();
    private string _chairmanName;
    private UnionHeadInfo _headInfo;
    private int _unionLevel;
    /// <summary>
    /// Readonly list of BuildInfo filled by Add during a read. Like the other lists here it is
    /// never null and starts empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BuildInfo> _buildInfo = new global::System.Collections.Generic.List<BuildInfo>();
    private int _position;
    private int _limitLevelJoin;
    /// <summary>
    /// Bool with DataFormat.Default is a 0 or 1 varint. Because of DefaultValue(false), only true
    /// is actually written.
    /// </summary>
    private bool _isAutoJoin;
    /// <summary>
    /// Stored as a 32-bit int and written as a varint. Unset, it reads back as 0.
    /// </summary>
    private int _unionCreateTime;
    /// <summary>
    /// The three role-id lists (fields 17, 18 and 19) follow the same unpacked, append-on-read
    /// pattern as viceChairmanRoleIds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _officerRoleIds = new global::System.Collections.Generic.List<int>();
    private readonly global::System.Collections.Generic.List<int> _womanRoleIds = new global::System.Collections.Generic.List<int>();
    private readonly global::System.Collections.Generic.List<int> _manRoleIds = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Starts as "" to match its DefaultValue(""), so a missing field 20 reads back as empty rather
    /// than null.
    /// </summary>
    private string _vid = "";
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int campId
    {
      get { return _campId; }
      set { _campId = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"unionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionType
    {
      get { return _unionType; }
      set { _unionType = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"dynamicInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionDynamicInfo dynamicInfo
    {
      get { return _dynamicInfo; }
      set { _dynamicInfo = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"myJob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int myJob
    {
      get { return _myJob; }
      set { _myJob = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"chairmanRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chairmanRoleId
    {
      get { return _chairmanRoleId; }
      set { _chairmanRoleId = value; }
    }

    [global::ProtoBuf.ProtoMember(8, Name=@"viceChairmanRoleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> viceChairmanRoleIds
    {
      get { return _viceChairmanRoleIds; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"chairmanName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string chairmanName
    {
      get { return _chairmanName; }
      set { _chairmanName = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"headInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionHeadInfo headInfo
    {
      get { return _headInfo; }
      set { _headInfo = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"unionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionLevel
    {
      get { return _unionLevel; }
      set { _unionLevel = value; }
    }

    [global::ProtoBuf.ProtoMember(12, Name=@"buildInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BuildInfo> buildInfo
    {
      get { return _buildInfo; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"limitLevelJoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int limitLevelJoin
    {
      get { return _limitLevelJoin; }
      set { _limitLevelJoin = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"isAutoJoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isAutoJoin
    {
      get { return _isAutoJoin; }
      set { _isAutoJoin = value; }
    }

    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"unionCreateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unionCreateTime
    {
      get { return _unionCreateTime; }
      set { _unionCreateTime = value; }
    }

    [global::ProtoBuf.ProtoMember(17, Name=@"officerRoleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> officerRoleIds
    {
      get { return _officerRoleIds; }
    }

    [global::ProtoBuf.ProtoMember(18, Name=@"womanRoleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> womanRoleIds
    {
      get { return _womanRoleIds; }
    }

    [global::ProtoBuf.ProtoMember(19, Name=@"manRoleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> manRoleIds
    {
      get { return _manRoleIds; }
    }

    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"vid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string vid
    {
      get { return _vid; }
      set { _vid = value; }
    }
    /// <summary>
    /// Extension hookup identical to the other classes, storing unknown fields in this instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Log entry made of a required type, a required createTime and a list of TxtParaDataMsg
  /// parameters.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"UnionLogInfo")]
  [global::System.Serializable]
  public class UnionLogInfo : global::ProtoBuf.IExtensible {
    
    private int _type;
    private int _createTime;
    /// <summary>
    /// Readonly list filled by Add. An entry with no parameters simply has an empty list, never
    /// null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TxtParaDataMsg> _mParams = new global::System.Collections.Generic.List<TxtParaDataMsg>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int createTime
    {
      get { return _createTime; }
      set { _createTime = value; }
    }

    [global::ProtoBuf.ProtoMember(3, Name=@"mParams", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TxtParaDataMsg> mParams
    {
      get { return _mParams; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Activity entry with a required activeId and state, string parameters and an optional time.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"UnionActivityInfo")]
  [global::System.Serializable]
  public class UnionActivityInfo : global::ProtoBuf.IExtensible {
    
    private int _activeId;
    private int _state;
    /// <summary>
    /// Same name, mParams, as in UnionLogInfo, but here the elements are plain strings, so the two
    /// cannot be read as each other's payload.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _mParams = new global::System.Collections.Generic.List<string>();
    private int _time;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activeId
    {
      get { return _activeId; }
      set { _activeId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }

    [global::ProtoBuf.ProtoMember(3, Name=@"mParams", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> mParams
    {
      get { return _mParams; }
    }

    /// <summary>
    /// Optional with default 0, so a zero time is not sent and an absent one reads as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response wrapping an optional UnionDetailInfo plus several optional counters and a list of
  /// reward box ids. No field is required, so an instance with everything at its default serializes
  /// to no bytes apart from any extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SResponseUnionInfoMsg347")]
  [global::System.Serializable]
  public class SResponseUnionInfoMsg347 : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Null unless field 1 was received, since DefaultValue(null) lets a writer leave it out.
    /// Readers must check it before touching its nested dynamicInfo.
    /// </summary>
    private UnionDetailInfo _unionDetailInfo;
    private int _technologyCount;
    private int _publicityNum;
    private int _publicityTime;
    /// <summary>
    /// Repeated, unpacked ints added one by one on read. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _rewardBoxIds = new global::System.Collections.Generic.List<int>();
    private int _tcDragonGoldCount;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionDetailInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public UnionDetailInfo unionDetailInfo
    {
      get { return _unionDetailInfo; }
      set { _unionDetailInfo = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"technologyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int technologyCount
    {
      get { return _technologyCount; }
      set { _technologyCount = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"publicityNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int publicityNum
    {
      get { return _publicityNum; }
      set { _publicityNum = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"publicityTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int publicityTime
    {
      get { return _publicityTime; }
      set { _publicityTime = value; }
    }

    [global::ProtoBuf.ProtoMember(5, Name=@"rewardBoxIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rewardBoxIds
    {
      get { return _rewardBoxIds; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"tcDragonGoldCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tcDragonGoldCount
    {
      get { return _tcDragonGoldCount; }
      set { _tcDragonGoldCount = value; }
    }
    /// <summary>
    /// Unknown fields from a newer schema end up in extensionObject through this method and are
    /// re-emitted on write.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message with no declared fields. Serialized, it is empty unless extension data was stored in
  /// it, so its meaning rests on the message type alone.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CRequestUnionDynamicInfoMsg348")]
  [global::System.Serializable]
  public class CRequestUnionDynamicInfoMsg348 : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response carrying a required UnionDynamicInfo and two optional scalars.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SResponseUnionDynamicInfoMsg349")]
  [global::System.Serializable]
  public class SResponseUnionDynamicInfoMsg349 : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Required nested record. It is null until assigned, and a writer must set it before sending.
    /// </summary>
    private UnionDynamicInfo _dynamicInfo;
    private bool _isWelcome;
    private int _fhznum;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dynamicInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionDynamicInfo dynamicInfo
    {
      get { return _dynamicInfo; }
      set { _dynamicInfo = value; }
    }

    /// <summary>
    /// Optional bool that is only written when true, because of DefaultValue(false).
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isWelcome", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isWelcome
    {
      get { return _isWelcome; }
      set { _isWelcome = value; }
    }

    /// <summary>
    /// Optional int that is omitted when 0 and reads back as 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fhznum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fhznum
    {
      get { return _fhznum; }
      set { _fhznum = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message carrying one required notice string. It is the same shape as SModifyUnionNoticeMsg351,
  /// but the two are separate contracts.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CModifyUnionNoticeMsg350")]
  [global::System.Serializable]
  public class CModifyUnionNoticeMsg350 : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// No initializer, so it is null until it is set or read. It is spelled unionNotice here,
    /// unlike the uninoNotice field of UnionDynamicInfo.
    /// </summary>
    private string _unionNotice;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string unionNotice
    {
      get { return _unionNotice; }
      set { _unionNotice = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries the same single required unionNotice string as CModifyUnionNoticeMsg350, under its own
  /// contract name.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SModifyUnionNoticeMsg351")]
  [global::System.Serializable]
  public class SModifyUnionNoticeMsg351 : global::ProtoBuf.IExtensible {
    
    private string _unionNotice;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string unionNotice
    {
      get { return _unionNotice; }
      set { _unionNotice = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message carrying only a required unionId, written even when it is 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CRequestUnionMemberListMsg352")]
  [global::System.Serializable]
  public class CRequestUnionMemberListMsg352 : global::ProtoBuf.IExtensible {
    
    private int _unionId;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response pairing a required unionId with a list of UnionMemberInfo and an optional
  /// chairmanLeavePosition flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SResponseUnionMemberListMsg353")]
  [global::System.Serializable]
  public class SResponseUnionMemberListMsg353 : global::ProtoBuf.IExtensible {
    
    private int _unionId;
    /// <summary>
    /// Readonly list filled by Add during a read. A union with no members gives an empty list, not
    /// null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionMemberInfo> _memberInfo = new global::System.Collections.Generic.List<UnionMemberInfo>();
    /// <summary>
    /// Written only when true. A missing field 3 reads as false.
    /// </summary>
    private bool _chairmanLeavePosition;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name=@"memberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionMemberInfo> memberInfo
    {
      get { return _memberInfo; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chairmanLeavePosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool chairmanLeavePosition
    {
      get { return _chairmanLeavePosition; }
      set { _chairmanLeavePosition = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message with no declared fields, like CRequestUnionDynamicInfoMsg348. Its payload is empty
  /// apart from any extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CExitUnionMsg354")]
  [global::System.Serializable]
  public class CExitUnionMsg354 : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Also has no fields, so it serializes to nothing beyond stored extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SResponseExitUnionMsg355")]
  [global::System.Serializable]
  public class SResponseExitUnionMsg355 : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message carrying one required roleId, always written, including 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CKickoutUnionMsg356")]
  [global::System.Serializable]
  public class CKickoutUnionMsg356 : global::ProtoBuf.IExtensible {
    
    private int _roleId;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message with a required quitType and roleId and an optional roleName. The numeric values of
  /// quitType are not defined in this file.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"BQuitUnionMsg357")]
  [global::System.Serializable]
  public class BQuitUnionMsg357 : global::ProtoBuf.IExtensible {
    
    private int _quitType;
    private int _roleId;
    /// <summary>
    /// Starts as "" to match DefaultValue(""), so an empty name is not written and reads back as
    /// "".
    /// </summary>
    private string _roleName = "";
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"quitType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quitType
    {
      get { return _quitType; }
      set { _quitType = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    /// <summary>
    /// Same extension hookup as every other class in the file.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  #endregion
  
}

#endregion Designer generated code
