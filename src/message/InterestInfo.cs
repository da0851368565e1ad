/*
 * Protobuf-net contract of seven required ints, tags 1 to 7. Each is written on every serialize,
 * even when 0. The class only carries the numbers and checks no range or relation between them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InterestInfo")]
  public partial class InterestInfo : global::ProtoBuf.IExtensible
  {
    public InterestInfo() {}
    
    private int _curExp;
    /// <summary>
    /// As a varint, curExp = 300 encodes as the tag byte 0x08 followed by 0xAC 0x02. A value of 0
    /// still emits 0x08 0x00 because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"curExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curExp
    {
      get { return _curExp; }
      set { _curExp = value; }
    }
    private int _curPower;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"curPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curPower
    {
      get { return _curPower; }
      set { _curPower = value; }
    }
    private int _interestId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"interestId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int interestId
    {
      get { return _interestId; }
      set { _interestId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _state;
    /// <summary>
    /// TwosComplement is not zigzag, so a negative state such as -1 costs ten bytes instead of one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _todayUseBookTimes;
    /// <summary>
    /// The setter accepts any int, negatives included, and serializes it as given; no limit is
    /// applied here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"todayUseBookTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int todayUseBookTimes
    {
      get { return _todayUseBookTimes; }
      set { _todayUseBookTimes = value; }
    }
    private int _upgrade;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"upgrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int upgrade
    {
      get { return _upgrade; }
      set { _upgrade = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The extension object holds tags this contract does not declare, so a newer peer's extra
    /// fields round-trip through this type.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
