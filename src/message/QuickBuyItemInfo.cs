/*
 * Describes one quick-buy entry as five required int fields, tags 1 to 5, that protobuf-net
 * serializes in tag order. Because every field is required, a receiver always sees all five values
 * on the wire, and a zero is sent explicitly rather than left out. The class has no logic of its
 * own: callers fill it through the setters before serializing, or read it after deserializing.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QuickBuyItemInfo")]
  public partial class QuickBuyItemInfo : global::ProtoBuf.IExtensible
  {
    public QuickBuyItemInfo() {}
    
    private int _quickBuyType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"quickBuyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quickBuyType
    {
      get { return _quickBuyType; }
      set { _quickBuyType = value; }
    }
    private int _lastNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastNum
    {
      get { return _lastNum; }
      set { _lastNum = value; }
    }
    private int _goodsId;
    /// <summary>
    /// Tag 3 as a varint gives key byte 0x18; a goodsId of 150 follows as 0x96 0x01, so the field
    /// takes three bytes in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }
    private int _buyValue;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"buyValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buyValue
    {
      get { return _buyValue; }
      set { _buyValue = value; }
    }
    private int _addItemId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"addItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int addItemId
    {
      get { return _addItemId; }
      set { _addItemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
