/*
 * Defines the protobuf-net message types that describe items. NormalItemInfo, EquipItemInfo and
 * AntiqueItemInfo each describe one item. AntiqueVisibleInfo and AntiqueVisibleDegree nest inside
 * AntiqueItemInfo, EquipItemPropInfo entries fill the propInfo list of EquipItemInfo, and
 * BagItemDataInfo gathers lists of these and other item kinds next to a bag size. Each nested type
 * travels as a length-delimited sub-message under its parent's tag. Required members are always
 * written, while optional members with a DefaultValue are skipped when they equal it, so an absent
 * field and a default one read back the same.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace message
{
    /// <summary>
    /// Tags 1 to 6 are required and so always present on the wire. Only extendLimitTime, tag 7, may
    /// be absent, and it then reads back as zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NormalItemInfo")]
    public class NormalItemInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor before filling
        /// members on read, so every field starts at its initializer.
        /// </summary>
        public NormalItemInfo()
        {
        }
        
        private int _itemModelId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemModelId
        {
            get { return _itemModelId; }
            set { _itemModelId = value; }
        }
        private int _itemCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
        private int _isbind;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isbind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int isbind
        {
            get { return _isbind; }
            set { _isbind = value; }
        }
        private int _itemType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }
        private int _subType;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int subType
        {
            get { return _subType; }
            set { _subType = value; }
        }
        private int _quality;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quality
        {
            get { return _quality; }
            set { _quality = value; }
        }
        /// <summary>
        /// Unlike the int members, this one is a 64-bit long, so values beyond the int range arrive
        /// intact only if the other side also reads tag 7 as a 64-bit field.
        /// </summary>
        private long _extendLimitTime = default(long);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"extendLimitTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long extendLimitTime
        {
            get { return _extendLimitTime; }
            set { _extendLimitTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Tags 1 to 4 and 15 to 17 are required, and every other member is optional or repeated.
    /// Required and optional tags interleave, so protobuf-net decides which fields are always
    /// written from IsRequired, not from a member's position in the class.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EquipItemInfo")]
    public class EquipItemInfo : global::ProtoBuf.IExtensible
    {
        public EquipItemInfo()
        {
        }
        
        private int _itemModelId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemModelId
        {
            get { return _itemModelId; }
            set { _itemModelId = value; }
        }
        private int _isbind;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isbind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int isbind
        {
            get { return _isbind; }
            set { _isbind = value; }
        }
        /// <summary>
        /// Has no initializer, so a new instance holds null here. The optional name and
        /// combineTitleRoleName start as empty strings instead.
        /// </summary>
        private string _equipId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string equipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }
        private int _authenticateType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"authenticateType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int authenticateType
        {
            get { return _authenticateType; }
            set { _authenticateType = value; }
        }
        /// <summary>
        /// The list is readonly and created with the object, so callers add to it rather than
        /// assign it. protobuf-net appends decoded entries, which means reading into an already
        /// filled instance adds to the existing entries. Entries keep the order in which they were
        /// sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.EquipItemPropInfo> _propInfo = new global::System.Collections.Generic.List<message.EquipItemPropInfo>();
        [global::ProtoBuf.ProtoMember(5, Name=@"propInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.EquipItemPropInfo> propInfo
        {
            get { return _propInfo; }
        }
            
        /// <summary>
        /// Like the other optional ints here, this is omitted from the output when zero and reads
        /// back as zero when absent.
        /// </summary>
        private int _GSValue = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"GSValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int GSValue
        {
            get { return _GSValue; }
            set { _GSValue = value; }
        }
        private int _postion = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"postion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int postion
        {
            get { return _postion; }
            set { _postion = value; }
        }
        /// <summary>
        /// The initializer matches the DefaultValue of an empty string, so an empty name is not
        /// written and a missing one reads back as an empty string rather than null.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _equipPart = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"equipPart", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int equipPart
        {
            get { return _equipPart; }
            set { _equipPart = value; }
        }
        /// <summary>
        /// No IsPacked setting is given, so each element is written with its own tag. A list of
        /// three numbers produces three tag and value pairs under tag 10.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _refiningIndex = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(10, Name=@"refiningIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> refiningIndex
        {
            get { return _refiningIndex; }
        }
            
        private int _upgradeLevel = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"upgradeLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int upgradeLevel
        {
            get { return _upgradeLevel; }
            set { _upgradeLevel = value; }
        }
        /// <summary>
        /// This is an int, while extendLimitTime in NormalItemInfo is a long, so copying that value
        /// here needs a range check.
        /// </summary>
        private int _litimedTime = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"litimedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int litimedTime
        {
            get { return _litimedTime; }
            set { _litimedTime = value; }
        }
        private int _combineTitleRoleId = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"combineTitleRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int combineTitleRoleId
        {
            get { return _combineTitleRoleId; }
            set { _combineTitleRoleId = value; }
        }
        private string _combineTitleRoleName = "";
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"combineTitleRoleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string combineTitleRoleName
        {
            get { return _combineTitleRoleName; }
            set { _combineTitleRoleName = value; }
        }
        /// <summary>
        /// Declared after the optional members but still required, so tags 15 to 17 are written in
        /// every serialized EquipItemInfo.
        /// </summary>
        private int _itemType;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }
        private int _subType;
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int subType
        {
            get { return _subType; }
            set { _subType = value; }
        }
        private int _quality;
        [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quality
        {
            get { return _quality; }
            set { _quality = value; }
        }
        private int _spiritualStarNum = default(int);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"spiritualStarNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int spiritualStarNum
        {
            get { return _spiritualStarNum; }
            set { _spiritualStarNum = value; }
        }
        private int _devourExp = default(int);
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"devourExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int devourExp
        {
            get { return _devourExp; }
            set { _devourExp = value; }
        }
        private int _devourLevel = default(int);
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"devourLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int devourLevel
        {
            get { return _devourLevel; }
            set { _devourLevel = value; }
        }
        /// <summary>
        /// Holds unknown tags kept from the last read, so a newer peer's extra fields survive being
        /// read and written back.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Apart from the value fields, this message carries two required sub-messages, visibleInfo at
    /// tag 4 and degree at tag 9. Both are reference types that start as null on a new instance,
    /// and nothing in this class creates them.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AntiqueItemInfo")]
    public class AntiqueItemInfo : global::ProtoBuf.IExtensible
    {
        public AntiqueItemInfo()
        {
        }
        
        private int _itemModelId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemModelId
        {
            get { return _itemModelId; }
            set { _itemModelId = value; }
        }
        private int _isbind;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isbind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int isbind
        {
            get { return _isbind; }
            set { _isbind = value; }
        }
        /// <summary>
        /// Like equipId in EquipItemInfo, this required string has no initializer and is null on a
        /// new instance.
        /// </summary>
        private string _antiqueId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string antiqueId
        {
            get { return _antiqueId; }
            set { _antiqueId = value; }
        }
        /// <summary>
        /// Encoded as a nested length-delimited message, so the required members of
        /// AntiqueVisibleInfo apply inside it independently of this outer message.
        /// </summary>
        private message.AntiqueVisibleInfo _visibleInfo;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"visibleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public message.AntiqueVisibleInfo visibleInfo
        {
            get { return _visibleInfo; }
            set { _visibleInfo = value; }
        }
        private int _itemType;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }
        private int _subType;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int subType
        {
            get { return _subType; }
            set { _subType = value; }
        }
        private int _quality;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quality
        {
            get { return _quality; }
            set { _quality = value; }
        }
        private int _realOrFake;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"realOrFake", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int realOrFake
        {
            get { return _realOrFake; }
            set { _realOrFake = value; }
        }
        /// <summary>
        /// A nested AntiqueVisibleDegree under tag 9. Assigning a shared instance to several items
        /// makes them all point to the same object until each is serialized.
        /// </summary>
        private AntiqueVisibleDegree _degree;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"degree", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AntiqueVisibleDegree degree
        {
            get { return _degree; }
            set { _degree = value; }
        }
        /// <summary>
        /// Plain varint int. Negative values under TwosComplement encoding take ten bytes on the
        /// wire.
        /// </summary>
        private int _floatMoney;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"floatMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int floatMoney
        {
            get { return _floatMoney; }
            set { _floatMoney = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Of its eighteen members, tags 1 to 12 and 18 are required. The fake members at tags 13 to 17
    /// are optional and read back as zero when absent. Tag 18 is required even though it follows
    /// the optional block.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AntiqueVisibleInfo")]
    public class AntiqueVisibleInfo : global::ProtoBuf.IExtensible
    {
        public AntiqueVisibleInfo()
        {
        }
        
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _category;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int category
        {
            get { return _category; }
            set { _category = value; }
        }
        private int _texture;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"texture", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int texture
        {
            get { return _texture; }
            set { _texture = value; }
        }
        private int _style;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"style", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int style
        {
            get { return _style; }
            set { _style = value; }
        }
        private int _minYears;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"minYears", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int minYears
        {
            get { return _minYears; }
            set { _minYears = value; }
        }
        private int _maxYears;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"maxYears", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxYears
        {
            get { return _maxYears; }
            set { _maxYears = value; }
        }
        /// <summary>
        /// FixedSize gives a float the 32-bit fixed wire type, so each value costs four bytes plus
        /// its tag whatever its size. Changing the DataFormat would change the wire type and break
        /// peers.
        /// </summary>
        private float _integrity;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"integrity", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float integrity
        {
            get { return _integrity; }
            set { _integrity = value; }
        }
        private int _currNum;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"currNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currNum
        {
            get { return _currNum; }
            set { _currNum = value; }
        }
        private int _years;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"years", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int years
        {
            get { return _years; }
            set { _years = value; }
        }
        private int _valuable;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"valuable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int valuable
        {
            get { return _valuable; }
            set { _valuable = value; }
        }
        /// <summary>
        /// Inside this setter the name value means the implicit setter parameter, not the property,
        /// so the line stores the incoming value in _value.
        /// </summary>
        private int _value;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// Another four-byte fixed float. The ints around it are varints whose size grows with
        /// magnitude.
        /// </summary>
        private float _currBaseValue;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"currBaseValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float currBaseValue
        {
            get { return _currBaseValue; }
            set { _currBaseValue = value; }
        }
        /// <summary>
        /// Five optional members follow at tags 13 to 17. A sender that leaves them at zero writes
        /// nothing for them.
        /// </summary>
        private int _fakeYears = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"fakeYears", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fakeYears
        {
            get { return _fakeYears; }
            set { _fakeYears = value; }
        }
        private int _fakeAge = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"fakeAge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fakeAge
        {
            get { return _fakeAge; }
            set { _fakeAge = value; }
        }
        private int _fakeDynasty = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"fakeDynasty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fakeDynasty
        {
            get { return _fakeDynasty; }
            set { _fakeDynasty = value; }
        }
        private int _fakeMinYears = default(int);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"fakeMinYears", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fakeMinYears
        {
            get { return _fakeMinYears; }
            set { _fakeMinYears = value; }
        }
        private int _fakeMaxYears = default(int);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"fakeMaxYears", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fakeMaxYears
        {
            get { return _fakeMaxYears; }
            set { _fakeMaxYears = value; }
        }
        /// <summary>
        /// Required, so producer is always written even when zero, unlike the optional members just
        /// before it.
        /// </summary>
        private int _producer;
        [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"producer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int producer
        {
            get { return _producer; }
            set { _producer = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// All three members are required. The two floats use the fixed four-byte encoding and result
    /// is a varint int, so a serialized instance always carries all three tags.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AntiqueVisibleDegree")]
    public class AntiqueVisibleDegree : global::ProtoBuf.IExtensible
    {
        public AntiqueVisibleDegree()
        {
        }
        
        /// <summary>
        /// Written at tag 1 as a fixed32 float value.
        /// </summary>
        private float _real;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"real", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float real
        {
            get { return _real; }
            set { _real = value; }
        }
        private float _fake;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fake", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float fake
        {
            get { return _fake; }
            set { _fake = value; }
        }
        private int _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// propType, propId and propValue are required. The other four members are optional ints that
    /// are omitted when zero. Each instance is one element of the propInfo list in EquipItemInfo.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EquipItemPropInfo")]
    public class EquipItemPropInfo : global::ProtoBuf.IExtensible
    {
        public EquipItemPropInfo()
        {
        }
        
        private int _propType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"propType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int propType
        {
            get { return _propType; }
            set { _propType = value; }
        }
        private int _propId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"propId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int propId
        {
            get { return _propId; }
            set { _propId = value; }
        }
        /// <summary>
        /// Float with the fixed four-byte encoding, the only non-integer member of this message.
        /// </summary>
        private float _propValue;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"propValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float propValue
        {
            get { return _propValue; }
            set { _propValue = value; }
        }
        private int _suitNumIndex = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"suitNumIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int suitNumIndex
        {
            get { return _suitNumIndex; }
            set { _suitNumIndex = value; }
        }
        /// <summary>
        /// Optional, so a property with quality zero is indistinguishable on read from one whose
        /// sender left the field out.
        /// </summary>
        private int _propQuility = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"propQuility", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int propQuility
        {
            get { return _propQuility; }
            set { _propQuility = value; }
        }
        private int _randId = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"randId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int randId
        {
            get { return _randId; }
            set { _randId = value; }
        }
        private int _refiningTimes = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"refiningTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int refiningTimes
        {
            get { return _refiningTimes; }
            set { _refiningTimes = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Groups one bag's contents: a required bagSize, optional bagType and extraGradeCount, and
    /// eight readonly lists of item records of different kinds. Every list exists from construction
    /// and is never null. An empty list writes nothing, so the reader sees an empty list again.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BagItemDataInfo")]
    public class BagItemDataInfo : global::ProtoBuf.IExtensible
    {
        public BagItemDataInfo()
        {
        }
        
        /// <summary>
        /// Always written, even as zero, because it is required.
        /// </summary>
        private int _bagSize;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int bagSize
        {
            get { return _bagSize; }
            set { _bagSize = value; }
        }
        /// <summary>
        /// Each NormalItemInfo here becomes its own length-delimited sub-message repeated under tag
        /// 2. protobuf-net appends decoded entries to the existing list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.NormalItemInfo> _itemInfos = new global::System.Collections.Generic.List<message.NormalItemInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"itemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.NormalItemInfo> itemInfos
        {
            get { return _itemInfos; }
        }
            
        /// <summary>
        /// EquipItemInfo entries under tag 3, each carrying its own nested propInfo and
        /// refiningIndex lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.EquipItemInfo> _equipItemInfos = new global::System.Collections.Generic.List<message.EquipItemInfo>();
        [global::ProtoBuf.ProtoMember(3, Name=@"equipItemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.EquipItemInfo> equipItemInfos
        {
            get { return _equipItemInfos; }
        }
            
        /// <summary>
        /// AntiqueItemInfo entries under tag 4. Each entry in turn nests its visibleInfo and degree
        /// sub-messages.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.AntiqueItemInfo> _antiqueItemInfo = new global::System.Collections.Generic.List<message.AntiqueItemInfo>();
        [global::ProtoBuf.ProtoMember(4, Name=@"antiqueItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.AntiqueItemInfo> antiqueItemInfo
        {
            get { return _antiqueItemInfo; }
        }
            
        /// <summary>
        /// Optional, so a bag of type zero sends no tag 5 and reads back as zero.
        /// </summary>
        private int _bagType = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bagType
        {
            get { return _bagType; }
            set { _bagType = value; }
        }
        /// <summary>
        /// Repeated sub-messages under tag 6, with the same append-on-read rule as the other lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.LitimedTimeItemInfo> _litimedTimeItemInfo = new global::System.Collections.Generic.List<message.LitimedTimeItemInfo>();
        [global::ProtoBuf.ProtoMember(6, Name=@"litimedTimeItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.LitimedTimeItemInfo> litimedTimeItemInfo
        {
            get { return _litimedTimeItemInfo; }
        }
            
        /// <summary>
        /// Repeated sub-messages under tag 7. Like the lists at tags 8, 10 and 11, this list's
        /// element type is written without the message prefix.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AmuletInfo> _amuletInfo = new global::System.Collections.Generic.List<AmuletInfo>();
        [global::ProtoBuf.ProtoMember(7, Name=@"amuletInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AmuletInfo> amuletInfo
        {
            get { return _amuletInfo; }
        }
            
        private readonly global::System.Collections.Generic.List<MountEquipInfo> _mountEquip = new global::System.Collections.Generic.List<MountEquipInfo>();
        [global::ProtoBuf.ProtoMember(8, Name=@"mountEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MountEquipInfo> mountEquip
        {
            get { return _mountEquip; }
        }
            
        /// <summary>
        /// Optional, so zero is not written, and an absent tag 9 reads back as zero.
        /// </summary>
        private int _extraGradeCount = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"extraGradeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int extraGradeCount
        {
            get { return _extraGradeCount; }
            set { _extraGradeCount = value; }
        }
        private readonly global::System.Collections.Generic.List<EightDiagramEquipInfo> _diagramEquip = new global::System.Collections.Generic.List<EightDiagramEquipInfo>();
        [global::ProtoBuf.ProtoMember(10, Name=@"diagramEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EightDiagramEquipInfo> diagramEquip
        {
            get { return _diagramEquip; }
        }
            
        private readonly global::System.Collections.Generic.List<SpiritStoneEquipInfo> _spiritStoneEquip = new global::System.Collections.Generic.List<SpiritStoneEquipInfo>();
        [global::ProtoBuf.ProtoMember(11, Name=@"spiritStoneEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SpiritStoneEquipInfo> spiritStoneEquip
        {
            get { return _spiritStoneEquip; }
        }
            
        /// <summary>
        /// Keeps fields with unknown tags from the last read, so reserializing this bag writes them
        /// back.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Returns the stored extension object. When createIfMissing is true, protobuf-net creates
		/// one first if the field is still null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
