/*
 * Defines protobuf-net contracts that are plain property bags: each property maps to a numbered
 * field, and the serializer reads and writes the backing fields through the getters and setters,
 * so none of the classes has logic or state shared with another. PeakPvpPoint, FootMarkInfo,
 * SaintbeastInfo and PropertyKeyValue are embedded here in lists or fields of other messages and
 * are encoded as length-delimited records inside their parent. List properties have no setter, so
 * code fills them by adding items, and decoding appends to them. Every class keeps its own
 * extension slot for fields it does not declare.
 */
using System;
using global::System.Collections.Generic;
using global::ProtoBuf;
using message;

namespace message
{
/// <summary>
/// Only the numbers in ProtoMember decide the binary layout; the Name strings and property names do
/// not appear on the wire. Renaming a property leaves the encoding unchanged, but changing a number
/// stops this side agreeing with whatever reads or writes the other end.
/// </summary>
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPVPInstanceEndMsg2551")]
public class SPVPInstanceEndMsg2551 : global::ProtoBuf.IExtensible
{
    public SPVPInstanceEndMsg2551() {}
    
    /// <summary>
    /// Optional with a DefaultValue of zero, so protobuf-net leaves the field off the wire while it
    /// holds zero, and a reader that finds it missing keeps the zero from the initializer. Zero and
    /// absent therefore cannot be told apart.
    /// </summary>
    private long _totalEndTime = default(long);
    /// <summary>
    /// TwosComplement is a plain varint: small positive values take one or a few bytes, but any
    /// negative value takes the full ten bytes. For example, -1 becomes the key 0x08 followed by
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"totalEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(long))]
    public long totalEndTime
    {
        get { return _totalEndTime; }
        set { _totalEndTime = value; }
    }
    private int _continuedTime = default(int);
    /// <summary>
    /// With totalEndTime 0 and continuedTime 5, the whole message is the two bytes 0x10 0x05. That
    /// is the key for field 2 as a varint, then the value 5, while field 1 is omitted. A negative
    /// int is sign-extended before encoding, so it also costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"continuedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int continuedTime
    {
        get { return _continuedTime; }
        set { _continuedTime = value; }
    }
    /// <summary>
    /// Stays null until needed. Extensible.GetExtensionObject creates it only when createIfMissing
    /// is true, which happens when a read meets a field number this class does not declare. Such
    /// fields are kept and written out again, so data with extra fields survives a read followed by
    /// a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPVPInstanceEndResultMsg2552")]
public class SPVPInstanceEndResultMsg2552 : global::ProtoBuf.IExtensible
{
    public SPVPInstanceEndResultMsg2552() {}
    
    /// <summary>
    /// IsRequired with no DefaultValue, so roleId is always written, even when it is zero: 0x08
    /// 0x00. The next field, winning, is optional and is dropped while false; true adds 0x10 0x01.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
        get { return _roleId; }
        set { _roleId = value; }
    }
    private bool _winning = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"winning", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
    public bool winning
    {
        get { return _winning; }
        set { _winning = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPeakPvpMatchState2553")]
public class SPeakPvpMatchState2553 : global::ProtoBuf.IExtensible
{
    public SPeakPvpMatchState2553() {}
    
    /// <summary>
    /// Optional varint with a default of zero. This class stores any int without a range check, so
    /// values the receiver does not expect pass through serialization unchanged.
    /// </summary>
    private int _matchState = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"matchState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int matchState
    {
        get { return _matchState; }
        set { _matchState = value; }
    }
    /// <summary>
    /// Same encoding as the other optional longs: omitted at zero, one or more varint bytes when
    /// positive, ten bytes when negative.
    /// </summary>
    private long _matchTime = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"matchTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(long))]
    public long matchTime
    {
        get { return _matchTime; }
        set { _matchTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPeakPvpPoint2554")]
public class SPeakPvpPoint2554 : global::ProtoBuf.IExtensible
{
    public SPeakPvpPoint2554() {}
    
    /// <summary>
    /// Readonly, so the getter returns the same list for the object's whole life. protobuf-net adds
    /// each decoded PeakPvpPoint to this list rather than replacing it, so merging data into an
    /// existing instance appends after the items already there. Each item is written as its own
    /// record with key 0x0A, in list order. An empty list writes nothing and reads back as empty,
    /// never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PeakPvpPoint> _pvpPoint = new global::System.Collections.Generic.List<PeakPvpPoint>();
    [global::ProtoBuf.ProtoMember(1, Name=@"pvpPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PeakPvpPoint> pvpPoint
    {
        get { return _pvpPoint; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PeakPvpPoint")]
public class PeakPvpPoint : global::ProtoBuf.IExtensible
{
    public PeakPvpPoint() {}
    
    /// <summary>
    /// Both fields of PeakPvpPoint are required, so both are always written. With rewardType 3 and
    /// pointState false, the record is 0x08 0x03 0x10 0x00, four bytes, and inside
    /// SPeakPvpPoint2554 it is preceded by 0x0A 0x04.
    /// </summary>
    private int _rewardType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardType
    {
        get { return _rewardType; }
        set { _rewardType = value; }
    }
    private bool _pointState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pointState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool pointState
    {
        get { return _pointState; }
        set { _pointState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendFootMarkInfoMsg2560")]
public class SSendFootMarkInfoMsg2560 : global::ProtoBuf.IExtensible
{
    public SSendFootMarkInfoMsg2560() {}
    
    /// <summary>
    /// The first five fields are all required, so each is written even when it is zero. With every
    /// scalar at zero and footInfos empty, the message is ten bytes: the keys 0x08, 0x10, 0x18,
    /// 0x20 and 0x28, each followed by 0x00.
    /// </summary>
    private int _gradeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gradeId
    {
        get { return _gradeId; }
        set { _gradeId = value; }
    }
    private int _levelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelId
    {
        get { return _levelId; }
        set { _levelId = value; }
    }
    /// <summary>
    /// The explicit default(int) initializer changes nothing on the wire. The field is required and
    /// has no DefaultValue attribute, so zero is still written like the other required ints.
    /// </summary>
    private int _levelValue = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"levelValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelValue
    {
        get { return _levelValue; }
        set { _levelValue = value; }
    }
    private int _bless;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"bless", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bless
    {
        get { return _bless; }
        set { _bless = value; }
    }
    private int _currFootId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currFootId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currFootId
    {
        get { return _currFootId; }
        set { _currFootId = value; }
    }
    /// <summary>
    /// Field 6 holds embedded records, so each FootMarkInfo goes out under key 0x32 with its own
    /// length prefix. The list order is kept on reading.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FootMarkInfo> _footInfos = new global::System.Collections.Generic.List<FootMarkInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"footInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FootMarkInfo> footInfos
    {
        get { return _footInfos; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FootMarkInfo")]
public class FootMarkInfo : global::ProtoBuf.IExtensible
{
    public FootMarkInfo() {}
    
    /// <summary>
    /// foottId and isOpen are required and always written. limitRemoveTime below is optional, so a
    /// FootMarkInfo with that value at zero encodes to four bytes, for example 0x08 0x09 0x10 0x01
    /// for id 9 and open.
    /// </summary>
    private int _foottId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"foottId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int foottId
    {
        get { return _foottId; }
        set { _foottId = value; }
    }
    private bool _isOpen;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOpen
    {
        get { return _isOpen; }
        set { _isOpen = value; }
    }
    /// <summary>
    /// Omitted when zero and read back as zero when absent. The type does not record whether a zero
    /// came from the wire or from the initializer.
    /// </summary>
    private int _limitRemoveTime = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"limitRemoveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int limitRemoveTime
    {
        get { return _limitRemoveTime; }
        set { _limitRemoveTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddFootMarkMsg2561")]
public class SAddFootMarkMsg2561 : global::ProtoBuf.IExtensible
{
    public SAddFootMarkMsg2561() {}
    
    /// <summary>
    /// Only footMarkId is always written. limitRemoveTime and source are optional ints with zero
    /// defaults, so a message carrying only an id of 4 is 0x08 0x04.
    /// </summary>
    private int _footMarkId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"footMarkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int footMarkId
    {
        get { return _footMarkId; }
        set { _footMarkId = value; }
    }
    private int _limitRemoveTime = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"limitRemoveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int limitRemoveTime
    {
        get { return _limitRemoveTime; }
        set { _limitRemoveTime = value; }
    }
    /// <summary>
    /// Optional; if the same field number appears twice in the input, the later value overwrites
    /// the earlier one, as with every scalar here.
    /// </summary>
    private int _source = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int source
    {
        get { return _source; }
        set { _source = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRemoveFootMarkMsg2562")]
public class SRemoveFootMarkMsg2562 : global::ProtoBuf.IExtensible
{
    public SRemoveFootMarkMsg2562() {}
    
    /// <summary>
    /// A single required int, so even an id of zero produces the two bytes 0x08 0x00 rather than an
    /// empty message.
    /// </summary>
    private int _footMarkId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"footMarkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int footMarkId
    {
        get { return _footMarkId; }
        set { _footMarkId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseFootMarkMsg2563")]
public class CUseFootMarkMsg2563 : global::ProtoBuf.IExtensible
{
    public CUseFootMarkMsg2563() {}
    
    /// <summary>
    /// Same one-field layout as SRemoveFootMarkMsg2562, so the bytes of the two messages are
    /// identical for the same id. Only the type the receiver decodes into separates them.
    /// </summary>
    private int _footMarkId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"footMarkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int footMarkId
    {
        get { return _footMarkId; }
        set { _footMarkId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseFootMarkMsg2564")]
public class SUseFootMarkMsg2564 : global::ProtoBuf.IExtensible
{
    public SUseFootMarkMsg2564() {}
    
    /// <summary>
    /// Both fields are required. protobuf-net writes them in ascending field order, so result comes
    /// first: result true with id 12 gives 0x08 0x01 0x10 0x0C.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
        get { return _result; }
        set { _result = value; }
    }
    private int _footMarkId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"footMarkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int footMarkId
    {
        get { return _footMarkId; }
        set { _footMarkId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpLevelFootMarkMsg2565")]
public class CUpLevelFootMarkMsg2565 : global::ProtoBuf.IExtensible
{
    public CUpLevelFootMarkMsg2565() {}
    
    /// <summary>
    /// The only field is an optional bool, so with isAutoBuy false the message is zero bytes long,
    /// and with true it is 0x08 0x01.
    /// </summary>
    private bool _isAutoBuy = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isAutoBuy", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
    public bool isAutoBuy
    {
        get { return _isAutoBuy; }
        set { _isAutoBuy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpLevelFootMarkResultMsg2566")]
public class SUpLevelFootMarkResultMsg2566 : global::ProtoBuf.IExtensible
{
    public SUpLevelFootMarkResultMsg2566() {}
    
    /// <summary>
    /// result and currStarId are required; the other three ints are optional with zero defaults. A
    /// reply with result false and currStarId 0 is still four bytes, 0x08 0x00 0x10 0x00, while
    /// zero values of currlevelExp, currBless and currGradeId are dropped.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
        get { return _result; }
        set { _result = value; }
    }
    private int _currStarId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currStarId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currStarId
    {
        get { return _currStarId; }
        set { _currStarId = value; }
    }
    private int _currlevelExp = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"currlevelExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int currlevelExp
    {
        get { return _currlevelExp; }
        set { _currlevelExp = value; }
    }
    private int _currBless = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"currBless", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int currBless
    {
        get { return _currBless; }
        set { _currBless = value; }
    }
    private int _currGradeId = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"currGradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int currGradeId
    {
        get { return _currGradeId; }
        set { _currGradeId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestSaintbeastBaseInfoMsg2567")]
public class CRequestSaintbeastBaseInfoMsg2567 : global::ProtoBuf.IExtensible
{
    /// <summary>
    /// Declares no fields, so an instance encodes to an empty byte sequence unless its extension
    /// slot holds unknown fields. The bytes alone do not distinguish it from the other empty
    /// contracts here.
    /// </summary>
    public CRequestSaintbeastBaseInfoMsg2567() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SaintbeastInfo")]
public class SaintbeastInfo : global::ProtoBuf.IExtensible
{
    public SaintbeastInfo() {}
    
    /// <summary>
    /// Three required ints, each always written, so the smallest record is six bytes, 0x08 0x00
    /// 0x10 0x00 0x18 0x00. Inside SReponseSaintbeastBaseInfoMsg2572 it is prefixed by 0x0A 0x06.
    /// </summary>
    private int _SaintbeastId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SaintbeastId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SaintbeastId
    {
        get { return _SaintbeastId; }
        set { _SaintbeastId = value; }
    }
    private int _SaintbeastLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SaintbeastLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SaintbeastLevel
    {
        get { return _SaintbeastLevel; }
        set { _SaintbeastLevel = value; }
    }
    /// <summary>
    /// Stored as a plain int with no range check. Any value set here is written and read back
    /// unchanged.
    /// </summary>
    private int _skillUseState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"skillUseState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillUseState
    {
        get { return _skillUseState; }
        set { _skillUseState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpLevelSaintbeastMsg2568")]
public class CUpLevelSaintbeastMsg2568 : global::ProtoBuf.IExtensible
{
    public CUpLevelSaintbeastMsg2568() {}
    
    /// <summary>
    /// One required int; like the other single-id messages, an id of 0 still encodes as 0x08 0x00.
    /// </summary>
    private int _SaintbeastId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SaintbeastId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SaintbeastId
    {
        get { return _SaintbeastId; }
        set { _SaintbeastId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpLevelSaintbeastResultMsg2569")]
public class SUpLevelSaintbeastResultMsg2569 : global::ProtoBuf.IExtensible
{
    public SUpLevelSaintbeastResultMsg2569() {}
    
    /// <summary>
    /// Same layout as CUpLevelSaintbeastMsg2568: field 1, required varint.
    /// </summary>
    private int _SaintbeastId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SaintbeastId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SaintbeastId
    {
        get { return _SaintbeastId; }
        set { _SaintbeastId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSetSaintbeastSkillStateMsg2570")]
public class CSetSaintbeastSkillStateMsg2570 : global::ProtoBuf.IExtensible
{
    public CSetSaintbeastSkillStateMsg2570() {}
    
    /// <summary>
    /// Both fields are required, so both are written even at zero. State 2 for id 5 encodes as 0x08
    /// 0x05 0x10 0x02.
    /// </summary>
    private int _SaintbeastId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SaintbeastId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SaintbeastId
    {
        get { return _SaintbeastId; }
        set { _SaintbeastId = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
        get { return _state; }
        set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSetSaintbeastSkillStateResultMsg2571")]
public class SSetSaintbeastSkillStateResultMsg2571 : global::ProtoBuf.IExtensible
{
    public SSetSaintbeastSkillStateResultMsg2571() {}
    
    /// <summary>
    /// Mirrors CSetSaintbeastSkillStateMsg2570 field for field, with the same numbers and
    /// encodings, so the same values produce the same bytes in either type.
    /// </summary>
    private int _SaintbeastId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SaintbeastId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SaintbeastId
    {
        get { return _SaintbeastId; }
        set { _SaintbeastId = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
        get { return _state; }
        set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReponseSaintbeastBaseInfoMsg2572")]
public class SReponseSaintbeastBaseInfoMsg2572 : global::ProtoBuf.IExtensible
{
    public SReponseSaintbeastBaseInfoMsg2572() {}
    
    /// <summary>
    /// Readonly list of embedded SaintbeastInfo records under key 0x0A. Decoding appends, so the
    /// list holds the records in arrival order, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SaintbeastInfo> _baseInfo = new global::System.Collections.Generic.List<SaintbeastInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"baseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SaintbeastInfo> baseInfo
    {
        get { return _baseInfo; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRunDial2577")]
public class CRunDial2577 : global::ProtoBuf.IExtensible
{
    /// <summary>
    /// No fields: the encoded form is empty, and decoding any input only fills the extension slot.
    /// </summary>
    public CRunDial2577() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseDial2578")]
public class SResponseDial2578 : global::ProtoBuf.IExtensible
{
    public SResponseDial2578() {}
    
    /// <summary>
    /// All four ints are optional with zero defaults. A reply where each one is zero and both lists
    /// are empty encodes to zero bytes and decodes back to the same zeros.
    /// </summary>
    private int _nWheelId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"nWheelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int nWheelId
    {
        get { return _nWheelId; }
        set { _nWheelId = value; }
    }
    private int _nLevel = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int nLevel
    {
        get { return _nLevel; }
        set { _nLevel = value; }
    }
    private int _nExp = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"nExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int nExp
    {
        get { return _nExp; }
        set { _nExp = value; }
    }
    private int _nRollNum = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nRollNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int nRollNum
    {
        get { return _nRollNum; }
        set { _nRollNum = value; }
    }
    /// <summary>
    /// ltGotProps (field 5) and ltWheelProps (field 6) both hold PropertyKeyValue records. Their
    /// keys, 0x2A and 0x32, keep them apart, so a reader sorts each record into the right list even
    /// if the two are interleaved, and each list keeps its own order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropertyKeyValue> _ltGotProps = new global::System.Collections.Generic.List<PropertyKeyValue>();
    [global::ProtoBuf.ProtoMember(5, Name=@"ltGotProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropertyKeyValue> ltGotProps
    {
        get { return _ltGotProps; }
    }
    private readonly global::System.Collections.Generic.List<PropertyKeyValue> _ltWheelProps = new global::System.Collections.Generic.List<PropertyKeyValue>();
    [global::ProtoBuf.ProtoMember(6, Name=@"ltWheelProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropertyKeyValue> ltWheelProps
    {
        get { return _ltWheelProps; }
    }
    /// <summary>
    /// Optional bool: written as 0x38 0x01 only when true, and reads back false when absent.
    /// </summary>
    private bool _isRun = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"isRun", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
    public bool isRun
    {
        get { return _isRun; }
        set { _isRun = value; }
    }
    /// <summary>
    /// DefaultValue(null) makes the field optional. It is omitted while null, and after decoding it
    /// stays null unless field 8 was present, so callers must check it before use. A non-null
    /// PropertyKeyValue with both values at zero is still written, as 0x42 0x00.
    /// </summary>
    private PropertyKeyValue _propertyKeyValue;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"propertyKeyValue", DataFormat = global::ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(null)]
    public PropertyKeyValue propertyKeyValue
    {
        get { return _propertyKeyValue; }
        set { _propertyKeyValue = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PropertyKeyValue")]
public class PropertyKeyValue : global::ProtoBuf.IExtensible
{
    public PropertyKeyValue() {}
    
    /// <summary>
    /// Optional varint; zero is omitted, and a negative id takes ten bytes.
    /// </summary>
    private int _propId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"propId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
    public int propId
    {
        get { return _propId; }
        set { _propId = value; }
    }
    private float _propValue = default(float);
    /// <summary>
    /// FixedSize writes a float as exactly four little-endian IEEE 754 bytes after key 0x15,
    /// whatever its value. For example, 1.5f encodes as 0x15 0x00 0x00 0xC0 0x3F; zero is omitted
    /// because of the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"propValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize), System.ComponentModel.DefaultValue(default(float))]
    public float propValue
    {
        get { return _propValue; }
        set { _propValue = value; }
    }
    /// <summary>
    /// Same lazily created slot as in every other contract here; it keeps unknown fields so they
    /// can be written out again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestTreasureHuntInfoMsg2579")]
public class CRequestTreasureHuntInfoMsg2579 : global::ProtoBuf.IExtensible
{
    /// <summary>
    /// No fields: it encodes to an empty byte sequence, like CRequestSaintbeastBaseInfoMsg2567 and
    /// CRunDial2577.
    /// </summary>
    public CRequestTreasureHuntInfoMsg2579() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

}
