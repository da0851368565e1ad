/*
 * Declares protobuf-net data contracts for a set of numbered messages and the records nested
 * inside them: state and timing integers, ranking lists with reward data, sacrifice entries with
 * skills and numeric properties, and soul-feather entries with slots. Each class is a plain holder
 * whose properties wrap private fields, and the ProtoMember attributes fix each field's number,
 * wire format and whether it is always written. Data moves only through a protobuf-net serializer,
 * which reads or fills these properties; nested types reach the wire only as members of their
 * parents. Repeated members are read-only lists that the serializer appends into, so they are
 * never null, and merging into a reused instance adds to what it already holds. Every class
 * implements IExtensible, so fields it does not declare survive a decode and are written back on
 * the next encode.
 */
namespace message {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;
  using ProtoBuf.Meta;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRaidersLostArkBattleMsg2631")]
  public partial class SRaidersLostArkBattleMsg2631 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Backing field for wire field 1; as with every int here, an instance that was never set or
    /// decoded holds 0.
    /// </summary>
    private int _currState;

    private int _stateEndTime;

    private int _currValue;
    
    private int _nextChangeCampTime;

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// IsRequired forces the value onto the wire even when it is 0; with TwosComplement a plain
    /// varint is used, so currState = 3 encodes as the key byte 0x08 ((1 &lt;&lt; 3) | 0) followed
    /// by 0x03, while any negative value costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stateEndTime
    {
      get { return _stateEndTime; }
      set { _stateEndTime = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currValue
    {
      get { return _currValue; }
      set { _currValue = value; }
    }

    /// <summary>
    /// Optional with a default of 0, so a value of 0 is left off the wire entirely, and a decode
    /// with no field 4 leaves the property at 0; a receiver cannot tell "sent as 0" from "not
    /// sent".
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nextChangeCampTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int nextChangeCampTime
    {
      get { return _nextChangeCampTime; }
      set { _nextChangeCampTime = value; }
    }


    /// <summary>
    /// protobuf-net routes field numbers this class does not declare into extensionObject, creating
    /// it on first use only when createIfMissing is true, so unknown data is carried through a
    /// decode and re-encode.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBattleStateChangeMsg2632")]
  public partial class SBattleStateChangeMsg2632 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Same layout as the first two fields of SRaidersLostArkBattleMsg2631, but without currValue
    /// or the optional field 4; the two classes share no code, so a change to one leaves the other
    /// untouched.
    /// </summary>
    private int _currState;

    private int _stateEndTime;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Required like its counterpart, so both integers are written on every encode, even when both
    /// are 0 (giving the four bytes 08 00 10 00).
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stateEndTime
    {
      get { return _stateEndTime; }
      set { _stateEndTime = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRaidersLostArkRankTopMsg2633")]
  public partial class SRaidersLostArkRankTopMsg2633 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and pre-allocated, so callers add entries through the getter rather than assigning
    /// a list; decoding appends one RaidersLostArkRank per occurrence of field 1, keeping their
    /// wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RaidersLostArkRank> _rankInfo = new global::System.Collections.Generic.List<RaidersLostArkRank>();
    /// <summary>
    /// Field 1 is repeated and not packed, so each entry is written as its own length-prefixed
    /// sub-message with key byte 0x0A ((1 &lt;&lt; 3) | 2).
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"rankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RaidersLostArkRank> rankInfo
    {
      get { return _rankInfo; }
    }

    /// <summary>
    /// Reference field with no initializer, so it stays null until it is assigned or field 2
    /// appears in the input.
    /// </summary>
    private RaidersLostArkRank _myRank;
    /// <summary>
    /// DefaultValue(null) with IsRequired false means a null myRank is skipped on encode, and a
    /// decode without field 2 leaves it null, so readers must check for null before using it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"myRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RaidersLostArkRank myRank
    {
      get { return _myRank; }
      set { _myRank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RaidersLostArkRank")]
  public partial class RaidersLostArkRank : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// RaidersLostArkRank is embedded both in the rankInfo lists and in myRank, so any change to
    /// its field numbers alters every message that nests it.
    /// </summary>
    private int _rank;

    private int _roleId;

    /// <summary>
    /// Unlike _unionName, this string has no initializer and stays null until set or decoded.
    /// </summary>
    private string _roleName;

    private int _battleValue;

    private int _carrer;

    private int _level;

    private int _peakLevel;

    private int _battlePower;

    /// <summary>
    /// Initialized to "" to match the DefaultValue("") on its property, so an instance decoded
    /// without field 9 reads back "" rather than null, and a "" value is not written.
    /// </summary>
    private string _unionName = "";
    
    private int _battleCamp;

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Fields 1 to 4 are required and written on every encode; fields 5 to 10 are optional and
    /// dropped whenever they equal their defaults.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    /// <summary>
    /// Strings are length-delimited, so this field starts with key byte 0x1A ((3 &lt;&lt; 3) | 2),
    /// then a varint byte count, then the UTF-8 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"battleValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleValue
    {
      get { return _battleValue; }
      set { _battleValue = value; }
    }

    /// <summary>
    /// Optional int with default 0; the name is used as it stands on both the property and the
    /// contract, so renaming either one changes the generated schema name.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"carrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int carrer
    {
      get { return _carrer; }
      set { _carrer = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }

    /// <summary>
    /// An empty string equals the declared default, so it produces no bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }

    /// <summary>
    /// Highest field number in this record; numbers up to 15 fit in a one-byte key, so field 10
    /// uses key byte 0x50 ((10 &lt;&lt; 3) | 0).
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"battleCamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int battleCamp
    {
      get { return _battleCamp; }
      set { _battleCamp = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChangeRaidersLostArkWorldMsg2634")]
  public partial class CChangeRaidersLostArkWorldMsg2634 : global::ProtoBuf.IExtensible
  {
    
    private int _changeWorldId;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Required field 1; the class has no other declared fields, so an encoded instance always
    /// contains exactly this one varint (plus any carried extension data).
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"changeWorldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int changeWorldId
    {
      get { return _changeWorldId; }
      set { _changeWorldId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRaidersLostArkRewardMsg2635")]
  public partial class SRaidersLostArkRewardMsg2635 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds RaidersLostArkRank entries in the same way as SRaidersLostArkRankTopMsg2633.rankInfo,
    /// but in a different message with no myRank member.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RaidersLostArkRank> _rankInfo = new global::System.Collections.Generic.List<RaidersLostArkRank>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RaidersLostArkRank> rankInfo
    {
      get { return _rankInfo; }
    }
  
    /// <summary>
    /// Repeated field 2 of ItemInfo entries; like the other lists it is readonly and only filled by
    /// appending.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _rewardItems = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rewardItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> rewardItems
    {
      get { return _rewardItems; }
    }
  
    /// <summary>
    /// Optional sub-message left null until set; a null value is not written.
    /// </summary>
    private Avatar _firstAvatar;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"firstAvatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Avatar firstAvatar
    {
      get { return _firstAvatar; }
      set { _firstAvatar = value; }
    }

    /// <summary>
    /// Optional string initialized to "" so that its value matches DefaultValue("") after a decode
    /// that lacks field 4.
    /// </summary>
    private string _firstunionName = "";

    private int _firstMountId;

    private int _firstghostPetModelId;

    private int _firstbattlePower;

    private string _firstroleName = "";

    private int _firstroleId;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"firstunionName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string firstunionName
    {
      get { return _firstunionName; }
      set { _firstunionName = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"firstMountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int firstMountId
    {
      get { return _firstMountId; }
      set { _firstMountId = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"firstghostPetModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int firstghostPetModelId
    {
      get { return _firstghostPetModelId; }
      set { _firstghostPetModelId = value; }
    }

    /// <summary>
    /// Numbering jumps from 6 to 8, so a field 7 arriving in the input is not mapped to any
    /// property and is kept only in the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"firstbattlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int firstbattlePower
    {
      get { return _firstbattlePower; }
      set { _firstbattlePower = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"firstroleName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string firstroleName
    {
      get { return _firstroleName; }
      set { _firstroleName = value; }
    }

    /// <summary>
    /// Optional field 10 with default 0; a first-place role id of 0 therefore never appears on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"firstroleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int firstroleId
    {
      get { return _firstroleId; }
      set { _firstroleId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSacrificeInstrumentInfoMsg2636")]
  public partial class CSacrificeInstrumentInfoMsg2636 : global::ProtoBuf.IExtensible
  {
    
    private int _sacrificeId;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Single required varint; an encoded instance always carries field 1, so the encoding is never
    /// empty even when sacrificeId is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sacrificeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sacrificeId
    {
      get { return _sacrificeId; }
      set { _sacrificeId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSacrificeInstrumentInfoMsg2637")]
  public partial class SSacrificeInstrumentInfoMsg2637 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Top of a three-level nesting: SacrificeInfo entries hold SacrificeSkillInfo entries, and
    /// both levels hold SacrificeProp lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SacrificeInfo> _sacrificeInfos = new global::System.Collections.Generic.List<SacrificeInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"sacrificeInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SacrificeInfo> sacrificeInfos
    {
      get { return _sacrificeInfos; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SacrificeInfo")]
  public partial class SacrificeInfo : global::ProtoBuf.IExtensible
  {
    
    private int _sacrificeId;
    /// <summary>
    /// Both lists are readonly and allocated here, so an entry added through one SacrificeInfo
    /// never appears in another unless the same object is placed in both.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SacrificeSkillInfo> _sacrificeSkillInfos = new global::System.Collections.Generic.List<SacrificeSkillInfo>();
    private readonly global::System.Collections.Generic.List<SacrificeProp> _sacrificeProps = new global::System.Collections.Generic.List<SacrificeProp>();

    private int _levelVaue;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Field numbers do not follow declaration order: sacrificeId is 1, levelVaue is 2 and the two
    /// lists are 3 and 4; on the wire only these numbers matter.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sacrificeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sacrificeId
    {
      get { return _sacrificeId; }
      set { _sacrificeId = value; }
    }
    /// <summary>
    /// Repeated sub-messages under field 3; each one is written as its own length-prefixed
    /// SacrificeSkillInfo.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"sacrificeSkillInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SacrificeSkillInfo> sacrificeSkillInfos
    {
      get { return _sacrificeSkillInfos; }
    }
  
    [global::ProtoBuf.ProtoMember(4, Name=@"sacrificeProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SacrificeProp> sacrificeProps
    {
      get { return _sacrificeProps; }
    }

    /// <summary>
    /// Required field 2 declared after the lists; its name is spelled as it stands, and that
    /// spelling is also the contract name.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"levelVaue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelVaue
    {
      get { return _levelVaue; }
      set { _levelVaue = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SacrificeSkillInfo")]
  public partial class SacrificeSkillInfo : global::ProtoBuf.IExtensible
  {
    
    private int _skillId;
    /// <summary>
    /// SacrificeProp list under field 3; this is the same record type used by
    /// SacrificeInfo.sacrificeProps, so one change to SacrificeProp affects both places.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SacrificeProp> _sacrificeSkillProps = new global::System.Collections.Generic.List<SacrificeProp>();

    private int _skillLevel;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, Name=@"sacrificeSkillProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SacrificeProp> sacrificeSkillProps
    {
      get { return _sacrificeSkillProps; }
    }
  
    /// <summary>
    /// Required field 2, written even when the level is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillLevel
    {
      get { return _skillLevel; }
      set { _skillLevel = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SacrificeProp")]
  public partial class SacrificeProp : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The backing field and property start with an upper-case letter, unlike the rest of the file,
    /// and the contract name keeps that case.
    /// </summary>
    private int _SacrificePropId;

    private int _propValue;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Both members of SacrificeProp are required, so each entry always encodes as two varints
    /// inside its length prefix: for id 5 and value 100, the bytes are 08 05 10 64.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SacrificePropId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SacrificePropId
    {
      get { return _SacrificePropId; }
      set { _SacrificePropId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"propValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int propValue
    {
      get { return _propValue; }
      set { _propValue = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStrengthenSacrificeMsg2638")]
  public partial class CStrengthenSacrificeMsg2638 : global::ProtoBuf.IExtensible
  {
    
    private int _sacrificeId;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Single required int, laid out exactly like CSacrificeInstrumentInfoMsg2636 but under its own
    /// contract name.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sacrificeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sacrificeId
    {
      get { return _sacrificeId; }
      set { _sacrificeId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SStrengthenSacrificeResultMsg2639")]
  public partial class SStrengthenSacrificeResultMsg2639 : global::ProtoBuf.IExtensible
  {
    
    private int _sacrificeId;

    /// <summary>
    /// Required bool written as a varint 0 or 1, so false is still sent explicitly.
    /// </summary>
    private bool _result;

    private int _newLevel;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sacrificeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sacrificeId
    {
      get { return _sacrificeId; }
      set { _sacrificeId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// Optional with default 0, so newLevel is omitted when it is 0 and reads back as 0 when
    /// absent, whatever the value of result.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"newLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int newLevel
    {
      get { return _newLevel; }
      set { _newLevel = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSkillLeveUpMsg2640")]
  public partial class CSkillLeveUpMsg2640 : global::ProtoBuf.IExtensible
  {
    
    private int _sacrificeId;

    private int _skillId;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Two required ints identify the target by sacrificeId (field 1) and skillId (field 2); both
    /// are always written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sacrificeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sacrificeId
    {
      get { return _sacrificeId; }
      set { _sacrificeId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSkillLeveUpResultMsg2641")]
  public partial class SSkillLeveUpResultMsg2641 : global::ProtoBuf.IExtensible
  {
    
    private int _sacrificeId;

    private int _skillId;

    private bool _result;

    private int _newLevel;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sacrificeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sacrificeId
    {
      get { return _sacrificeId; }
      set { _sacrificeId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }

    /// <summary>
    /// Required bool, sent even when false; the two ids before it are also required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// Optional field 4 with default 0, handled the same way as newLevel in
    /// SStrengthenSacrificeResultMsg2639.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"newLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int newLevel
    {
      get { return _newLevel; }
      set { _newLevel = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CWingSoulFeather2645")]
  public partial class CWingSoulFeather2645 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// No declared members, so an instance encodes to zero bytes unless its extension object holds
    /// carried fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SWingSoulFeather2646")]
  public partial class SWingSoulFeather2646 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Repeated WingSoulFeather sub-messages under field 1, filled by appending in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WingSoulFeather> _wingSoulFeather = new global::System.Collections.Generic.List<WingSoulFeather>();
    [global::ProtoBuf.ProtoMember(1, Name=@"wingSoulFeather", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WingSoulFeather> wingSoulFeather
    {
      get { return _wingSoulFeather; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WingSoulFeather")]
  public partial class WingSoulFeather : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// soulFeatherId appears both here and in each SoulFeatherSlot entry; these classes do not
    /// check that the two agree.
    /// </summary>
    private int _soulFeatherId;

    private int _soulFeatherStrengthenId;
    private readonly global::System.Collections.Generic.List<SoulFeatherSlot> _soulFeatherSlot = new global::System.Collections.Generic.List<SoulFeatherSlot>();
    /// <summary>
    /// A repeated int list with no IsPacked setting, so each value is written as its own field-4
    /// key plus varint: [7, 9] encodes as 20 07 20 09.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _soulFeatherWake = new global::System.Collections.Generic.List<int>();

    /// <summary>
    /// Required bool and required int follow the two lists as fields 5 and 6; both are written even
    /// when false or 0.
    /// </summary>
    private bool _activateState;

    private int _strengthenExpValue;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId
    {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"soulFeatherStrengthenId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherStrengthenId
    {
      get { return _soulFeatherStrengthenId; }
      set { _soulFeatherStrengthenId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, Name=@"soulFeatherSlot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SoulFeatherSlot> soulFeatherSlot
    {
      get { return _soulFeatherSlot; }
    }
  
    /// <summary>
    /// TwosComplement applies to each element, so a negative element takes ten bytes like any
    /// negative int here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"soulFeatherWake", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> soulFeatherWake
    {
      get { return _soulFeatherWake; }
    }
  
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"activateState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool activateState
    {
      get { return _activateState; }
      set { _activateState = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"strengthenExpValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int strengthenExpValue
    {
      get { return _strengthenExpValue; }
      set { _strengthenExpValue = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SoulFeatherSlot")]
  public partial class SoulFeatherSlot : global::ProtoBuf.IExtensible
  {
    
    private int _soulFeatherId;

    private int _soulFeatherSlotId;

    private int _level;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// All three slot fields are required, so each slot always encodes as three varints inside its
    /// parent's length prefix.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId
    {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"soulFeatherSlotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherSlotId
    {
      get { return _soulFeatherSlotId; }
      set { _soulFeatherSlotId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSoulFeatherSlotLevel2647")]
  public partial class CSoulFeatherSlotLevel2647 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The field is declared before extensionObject and _soulFeatherSlotId after it; declaration
    /// order has no effect on the encoding, which uses only field numbers 1 and 2.
    /// </summary>
    private int _soulFeatherId;
    private global::ProtoBuf.IExtension extensionObject;

    private int _soulFeatherSlotId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId
    {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }

    /// <summary>
    /// Required field 2, so the pair (soulFeatherId, soulFeatherSlotId) is always sent together,
    /// even when both are 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"soulFeatherSlotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherSlotId
    {
      get { return _soulFeatherSlotId; }
      set { _soulFeatherSlotId = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
