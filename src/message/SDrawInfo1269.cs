/*
 * Holds three required fields at tags 1 to 3 for protobuf-net: two ints, dailyReward and
 * drawCount, and a long, remainTime.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDrawInfo1269")]
  public partial class SDrawInfo1269 : global::ProtoBuf.IExtensible
  {
    public SDrawInfo1269() {}
    
    /// <summary>
    /// Written as key byte 8 then the varint. A value of 0 is still written, since the field is
    /// required.
    /// </summary>
    private int _dailyReward;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dailyReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dailyReward
    {
      get { return _dailyReward; }
      set { _dailyReward = value; }
    }
    private int _drawCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"drawCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int drawCount
    {
      get { return _drawCount; }
      set { _drawCount = value; }
    }
    /// <summary>
    /// remainTime is a 64-bit long, so it can exceed the int range of the other two fields. It is
    /// still a plain varint, taking up to ten bytes.
    /// </summary>
    private long _remainTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long remainTime
    {
      get { return _remainTime; }
      set { _remainTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
