/*
 * Carries two required integers as a protobuf-net message: a price at tag 1 and a time at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEncouragementMsg840")]
  public partial class CEncouragementMsg840 : global::ProtoBuf.IExtensible
  {
    public CEncouragementMsg840() {}
    
    private int _currPrice;
    /// <summary>
    /// Varint encoded. A currPrice of 150 takes two payload bytes, 0x96 0x01, because it exceeds
    /// 127.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currPrice
    {
      get { return _currPrice; }
      set { _currPrice = value; }
    }
    private int _currTime;
    /// <summary>
    /// Required like the price, so it appears on the wire even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
