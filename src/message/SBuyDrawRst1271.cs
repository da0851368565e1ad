/*
 * Outcome of buying draws: a draw count, a remaining time and a result code, all of them required
 * integers.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBuyDrawRst1271")]
  public partial class SBuyDrawRst1271 : global::ProtoBuf.IExtensible
  {
    public SBuyDrawRst1271() {}
    
    private int _drawCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"drawCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int drawCount
    {
      get { return _drawCount; }
      set { _drawCount = value; }
    }
    /// <summary>
    /// The only long in this message. As a TwosComplement varint it can hold values beyond the
    /// Int32 range, using up to ten bytes.
    /// </summary>
    private long _remainTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long remainTime
    {
      get { return _remainTime; }
      set { _remainTime = value; }
    }
    /// <summary>
    /// An integer result code rather than a bool; this class does not define what its values mean.
    /// </summary>
    private int _rst;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
