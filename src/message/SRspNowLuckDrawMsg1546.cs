/*
 * Holds three required numbers: endTime and remainFreeTime as 64-bit longs under tags 1 and 3, and
 * nowLuckDraw as an int under tag 2. All three are varint-encoded, and there is no nested data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspNowLuckDrawMsg1546")]
  public partial class SRspNowLuckDrawMsg1546 : global::ProtoBuf.IExtensible
  {
    public SRspNowLuckDrawMsg1546() {}
    
    /// <summary>
    /// As a long, this field round-trips values beyond the int range, and a negative value still
    /// costs ten bytes.
    /// </summary>
    private long _endTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _nowLuckDraw;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nowLuckDraw", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nowLuckDraw
    {
      get { return _nowLuckDraw; }
      set { _nowLuckDraw = value; }
    }
    /// <summary>
    /// Uses key byte 0x18 and is written even when 0, because it is required.
    /// </summary>
    private long _remainFreeTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remainFreeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long remainFreeTime
    {
      get { return _remainFreeTime; }
      set { _remainFreeTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
