/*
 * Describes a peak-level experience update as eleven protobuf-net members, each marked required,
 * so every value is written on serialization, zeros included. Ten are 32-bit ints in plain varint
 * form and one is a four-byte float. The tags 1 to 11 follow the alphabetical order of the fields,
 * and only those numbers identify fields on the wire, so renumbering breaks compatibility with the
 * peer.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BRolePeakLevelExpUpMsg184")]
  public partial class BRolePeakLevelExpUpMsg184 : global::ProtoBuf.IExtensible
  {
    public BRolePeakLevelExpUpMsg184() {}
    
    private int _currDoubleExpLimit;
    /// <summary>
    /// Tag 1 as a varint gives the key byte 08; a value of 300 then takes two more bytes, AC 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currDoubleExpLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currDoubleExpLimit
    {
      get { return _currDoubleExpLimit; }
      set { _currDoubleExpLimit = value; }
    }
    private int _doubleExp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"doubleExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int doubleExp
    {
      get { return _doubleExp; }
      set { _doubleExp = value; }
    }
    /// <summary>
    /// TwosComplement sign-extends negative values: an exp of -1 costs ten bytes after its key,
    /// whereas zigzag encoding would need only one.
    /// </summary>
    private int _exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _expRatio;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"expRatio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expRatio
    {
      get { return _expRatio; }
      set { _expRatio = value; }
    }
    private int _expState;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"expState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expState
    {
      get { return _expState; }
      set { _expState = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _levelRank;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"levelRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelRank
    {
      get { return _levelRank; }
      set { _levelRank = value; }
    }
    private int _roleCTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"roleCTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleCTime
    {
      get { return _roleCTime; }
      set { _roleCTime = value; }
    }
    private int _roleLevelMTime;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"roleLevelMTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleLevelMTime
    {
      get { return _roleLevelMTime; }
      set { _roleLevelMTime = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private float _transcendNum;
    /// <summary>
    /// FixedSize makes this a fixed32 field, whatever the value: the key byte is 5D (11 shifted
    /// left 3, plus wire type 5), followed by four little-endian bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"transcendNum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float transcendNum
    {
      get { return _transcendNum; }
      set { _transcendNum = value; }
    }
    /// <summary>
    /// Holds fields with unknown tags, so data beyond tag 11 is not dropped when the message is
    /// re-serialized.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
