/*
 * Protobuf-net contract of two required ints around a required long. All three tags are written on
 * every serialize.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ItemTempInfo")]
  public partial class ItemTempInfo : global::ProtoBuf.IExtensible
  {
    public ItemTempInfo() {}
    
    private int _curNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"curNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curNum
    {
      get { return _curNum; }
      set { _curNum = value; }
    }
    private long _lastBuyTime;
    /// <summary>
    /// The long allows values beyond the int range. As a TwosComplement varint, 0 is one byte and a
    /// negative value is ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastBuyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastBuyTime
    {
      get { return _lastBuyTime; }
      set { _lastBuyTime = value; }
    }
    private int _num;
    /// <summary>
    /// Separate from curNum; the class does not relate the two, so either may exceed the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    /// <summary>
    /// Holds tags this contract does not name.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
