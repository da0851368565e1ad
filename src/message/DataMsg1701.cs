#pragma warning disable 1591

#region Designer generated code

using scg = global::System.Collections.Generic;
namespace message {
  
  #region Messages
  
  /// <summary>
  /// Carries only a treasure identifier under tag 1. Because the member is required, protobuf-net
  /// writes it even when it holds 0. For example, treasureId 150 encodes as the key byte 08 (tag 1,
  /// varint) followed by 96 01, and treasureId 0 encodes as 08 00.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CTreasureLevelUpMsg1703")]
  public class CTreasureLevelUpMsg1703 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    /// <summary>
    /// The tag number and the DataFormat set the bytes for this member. Renaming the property or
    /// changing Name leaves the encoding as it is, but changing the tag or the format breaks
    /// decoding against the other end's definition.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare. It stays null until protobuf-net asks
    /// for it with createIfMissing true, so a message with no unknown fields allocates nothing
    /// extra.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Explicit IExtensible implementation. The ref argument lets the shared helper create the
    /// store lazily and assign it back into extensionObject. Later calls then return the same
    /// store, and unknown fields read during a decode are written out again on the next encode.
    /// </summary>
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Echoes treasureId from the 1703 contract and adds result and currLevel. All three are
  /// required, so each goes on the wire even when it is false or 0. A bool under DataFormat.Default
  /// is written as one varint byte, 00 or 01.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"STreasureLevelUpResultMsg1704")]
  public class STreasureLevelUpResultMsg1704 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private bool _result;
    private int _currLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// TwosComplement is plain varint encoding. Values 0 to 127 take one byte after the key, while
    /// a negative level is sign-extended to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currLevel
    {
      get { return _currLevel; }
      set { _currLevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same layout as the 1703 contract: a single required treasureId under tag 1. Nothing in the
  /// bytes names the class, so the two are told apart only by the contract type the receiver
  /// decodes into.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CTreasureGradeUpMsg1705")]
  public class CTreasureGradeUpMsg1705 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Mirrors the 1704 layout, with currGrade in place of currLevel under the same tag 3. Equal
  /// values therefore encode to identical bytes in both contracts.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"STreasureGradeUpResultMsg1706")]
  public class STreasureGradeUpResultMsg1706 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private bool _result;
    private int _currGrade;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currGrade
    {
      get { return _currGrade; }
      set { _currGrade = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Sends treasureId, typeIndex and an ElementStone, all required. The stone is a reference-typed
  /// member written with DataFormat.Default. protobuf-net must be able to serialize ElementStone
  /// itself, and it writes the stone as a nested record under tag 3.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CTreasureInlayMsg1707")]
  public class CTreasureInlayMsg1707 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private int _typeIndex;
    /// <summary>
    /// Has no initializer, so a newly constructed message holds null here until a stone is assigned
    /// or decoded.
    /// </summary>
    private ElementStone _elementStone;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"typeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int typeIndex
    {
      get { return _typeIndex; }
      set { _typeIndex = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"elementStone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ElementStone elementStone
    {
      get { return _elementStone; }
      set { _elementStone = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Echoes treasureId, typeIndex and elementStone from the 1707 contract and adds result. Unlike
  /// in the request, elementStone is optional with DefaultValue(null). A null stone is simply left
  /// out of the encoding, and a decoded message without tag 3 keeps null, so readers must check for
  /// null.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"STreasureInlayResultMsg1708")]
  public class STreasureInlayResultMsg1708 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private int _typeIndex;
    private ElementStone _elementStone = null;
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"typeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int typeIndex
    {
      get { return _typeIndex; }
      set { _typeIndex = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"elementStone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ElementStone elementStone
    {
      get { return _elementStone; }
      set { _elementStone = value; }
    }
    /// <summary>
    /// result sits under tag 5, while tags 1 to 3 hold the other members and no member here uses
    /// tag 4. The receiver matches fields by tag number, so this 5 must agree with the other end.
    /// Its key byte is 28: 5 shifted left by 3, with wire type 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Names one slot by three required ints under tags 1, 2 and 3. For treasureId 1, typeIndex 2 and
  /// index 0, the encoding is 08 01 10 02 18 00; the zero index is still written because it is
  /// required.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CTreasurePutoffMsg1709")]
  public class CTreasurePutoffMsg1709 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private int _typeIndex;
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"typeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int typeIndex
    {
      get { return _typeIndex; }
      set { _typeIndex = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Repeats the three slot coordinates from the 1709 contract under the same tags and appends the
  /// required result under tag 4, whose key byte is 20.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"STreasurePutoffResultMsg1710")]
  public class STreasurePutoffResultMsg1710 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private int _typeIndex;
    private int _index;
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"typeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int typeIndex
    {
      get { return _typeIndex; }
      set { _typeIndex = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Mixes required and optional members. targetItemId and luckItemNum are always written, while
  /// costGroupCount is optional with DefaultValue(default(int)), which is 0. protobuf-net skips an
  /// optional member equal to its declared default, so costGroupCount 0 adds no bytes and
  /// costGroupCount 3 adds 18 03.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CCombineElementStoneMsg1711")]
  public class CCombineElementStoneMsg1711 : global::ProtoBuf.IExtensible
  {
    private int _targetItemId;
    private int _luckItemNum;
    /// <summary>
    /// The explicit default(int) initializer matches the DefaultValue attribute. A missing tag 3
    /// and a sent 0 therefore read back as the same value.
    /// </summary>
    private int _costGroupCount = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetItemId
    {
      get { return _targetItemId; }
      set { _targetItemId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"luckItemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int luckItemNum
    {
      get { return _luckItemNum; }
      set { _luckItemNum = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"costGroupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int costGroupCount
    {
      get { return _costGroupCount; }
      set { _costGroupCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both counts are optional with default 0, and luckItemNum from the 1711 contract is not echoed.
  /// With both counts at 0, only tags 1 and 2 are encoded. With succGroupCount 2 and costGroupCount
  /// 5, the extra bytes are 18 02 20 05. A receiver cannot tell a sent 0 from an omitted field.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"SCombineElementStoneResultMsg1712")]
  public class SCombineElementStoneResultMsg1712 : global::ProtoBuf.IExtensible
  {
    private int _targetItemId;
    private bool _result;
    private int _succGroupCount = default(int);
    private int _costGroupCount = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetItemId
    {
      get { return _targetItemId; }
      set { _targetItemId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"succGroupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int succGroupCount
    {
      get { return _succGroupCount; }
      set { _succGroupCount = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"costGroupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int costGroupCount
    {
      get { return _costGroupCount; }
      set { _costGroupCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Names a hole by treasureId and holeIndex, both required. The 1714 contract uses the same tags
  /// 1 and 2 for the same two values.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CUnlockTreasureChartHoleMsg1713")]
  public class CUnlockTreasureChartHoleMsg1713 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private int _holeIndex;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"holeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeIndex
    {
      get { return _holeIndex; }
      set { _holeIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Returns treasureId and holeIndex at tags 1 and 2 and result at tag 3, all required. A false
  /// result with both ids at 0 still encodes to 08 00 10 00 18 00.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"SUnlockChartHoleResultMsg1714")]
  public class SUnlockChartHoleResultMsg1714 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private int _holeIndex;
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"holeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeIndex
    {
      get { return _holeIndex; }
      set { _holeIndex = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries three ints and a bool named treasure under tag 4, all required. Each member takes a
  /// key byte plus at least one value byte, so when all values are below 128 the message takes
  /// eight bytes.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CChangeChartHoleTypeMsg1715")]
  public class CChangeChartHoleTypeMsg1715 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private int _holeIndex;
    private int _currType;
    private bool _treasure;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"holeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeIndex
    {
      get { return _holeIndex; }
      set { _holeIndex = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currType
    {
      get { return _currType; }
      set { _currType = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool treasure
    {
      get { return _treasure; }
      set { _treasure = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Echoes every field of the 1715 contract, but at shifted tags. result takes tag 3, which moves
  /// currType to 4 and treasure to 5. Bytes produced from one contract therefore do not decode
  /// correctly into the other.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"SChangeChartHoleTypeResultMsg1716")]
  public class SChangeChartHoleTypeResultMsg1716 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private int _holeIndex;
    private bool _result;
    private int _currType;
    private bool _treasure;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"holeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeIndex
    {
      get { return _holeIndex; }
      set { _holeIndex = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currType
    {
      get { return _currType; }
      set { _currType = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool treasure
    {
      get { return _treasure; }
      set { _treasure = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A single required treasureId under tag 1, the same layout as the 1703 and 1705 contracts.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CTreasureChartLevelUpMsg1717")]
  public class CTreasureChartLevelUpMsg1717 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Uses the same tags and formats as the 1704 contract, including currLevel at tag 3.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"STreasureChartLevelUpResultMsg1718")]
  public class STreasureChartLevelUpResultMsg1718 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private bool _result;
    private int _currLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currLevel
    {
      get { return _currLevel; }
      set { _currLevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Combines two required ints with a repeated list of ItemPair entries under tag 5. The list is
  /// declared first in the class but has the highest tag.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CTreasureChartHoleLevelUpMsg1719")]
  public class CTreasureChartHoleLevelUpMsg1719 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and created with the instance, so items is never null. protobuf-net fills it
    /// through the getter by adding one entry per tag-5 record, and merging into an existing
    /// instance appends to the entries already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemPair> _items = new global::System.Collections.Generic.List<ItemPair>();
    private int _treasureId;
    private int _holeIndex;
    /// <summary>
    /// Not marked IsRequired. An empty list writes nothing, and a list of three items writes three
    /// separate tag-5 records, one per entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemPair> items
    {
      get { return _items; }
    }
  		
    /// <summary>
    /// Placed after items in the class, but protobuf-net writes members in ascending tag order, so
    /// treasureId and holeIndex come before the list entries on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"holeIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeIndex
    {
      get { return _holeIndex; }
      set { _holeIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Returns treasureId and result as required members, plus a StarHole under optional tag 3 with
  /// DefaultValue(null). When holeInfo is null nothing is written for it, and a decoded message
  /// without tag 3 leaves it null.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"STreasureChartHoleLevelUpResultMsg1720")]
  public class STreasureChartHoleLevelUpResultMsg1720 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private bool _result;
    private StarHole _holeInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"holeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public StarHole holeInfo
    {
      get { return _holeInfo; }
      set { _holeInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Three required ints grouped into one record that carries no number in its name. Here it is the
  /// element type of the 1721 list and the battleSkill member of the 1723 result.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"BattleSkillInfo")]
  public class BattleSkillInfo : global::ProtoBuf.IExtensible
  {
    private int _battleSkillId;
    private int _useCount;
    private int _useCd;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleSkillId
    {
      get { return _battleSkillId; }
      set { _battleSkillId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"useCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useCount
    {
      get { return _useCount; }
      set { _useCount = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"useCd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useCd
    {
      get { return _useCd; }
      set { _useCd = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds only a repeated BattleSkillInfo list under tag 1. Each entry is a nested record led by
  /// key 0A (tag 1, length-delimited), and an empty list encodes to zero bytes.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"SSendBattleSkillListMsg1721")]
  public class SSendBattleSkillListMsg1721 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly, created with the instance and exposed without a setter. Callers and the decoder
    /// add entries to this same list; they cannot replace it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BattleSkillInfo> _battleSkillInfo = new global::System.Collections.Generic.List<BattleSkillInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"battleSkillInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleSkillInfo> battleSkillInfo
    {
      get { return _battleSkillInfo; }
    }
  			private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A single required int under tag 1. The member is spelled battleskillId, with a lower-case s,
  /// while BattleSkillInfo spells it battleSkillId. Names are not written to the wire, so only tag
  /// 1 ties the member to the other end.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CUseBattleSkillMsg1722")]
  public class CUseBattleSkillMsg1722 : global::ProtoBuf.IExtensible
  {
    private int _battleskillId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleskillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleskillId
    {
      get { return _battleskillId; }
      set { _battleskillId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Returns a whole BattleSkillInfo together with result. battleSkill is required and has no
  /// initializer, so a new instance holds null until a value is assigned or decoded.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"SUseBattleSkillResultMsg1723")]
  public class SUseBattleSkillResultMsg1723 : global::ProtoBuf.IExtensible
  {
    private BattleSkillInfo _battleSkill;
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public BattleSkillInfo battleSkill
    {
      get { return _battleSkill; }
      set { _battleSkill = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A single required captureId under tag 1, encoded as a varint like the other int members.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"CRequestDragonWarAuctionListMsg1724")]
  public class CRequestDragonWarAuctionListMsg1724 : global::ProtoBuf.IExtensible
  {
    private int _captureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId
    {
      get { return _captureId; }
      set { _captureId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Two required ints under tags 1 and 2 and a repeated TxtParaDataMsg list under tag 3. The list
  /// is readonly, never null, and filled by the decoder through its getter.
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = @"DragonWarAuctionListInfo")]
  public class DragonWarAuctionListInfo : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<TxtParaDataMsg> _txtParamId = new global::System.Collections.Generic.List<TxtParaDataMsg>();
    private int _recordTime;
    private int _txtId;
    [global::ProtoBuf.ProtoMember(3, Name=@"txtParamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TxtParaDataMsg> txtParamId
    {
      get { return _txtParamId; }
    }
  		
    /// <summary>
    /// recordTime is a plain int with TwosComplement varint encoding. A value of 150 takes 96 01
    /// after the key, any value of 2^28 or more takes five bytes, and a negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"recordTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int recordTime
    {
      get { return _recordTime; }
      set { _recordTime = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"txtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int txtId
    {
      get { return _txtId; }
      set { _txtId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion
  
}

#endregion Designer generated code
