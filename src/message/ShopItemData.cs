/*
 * Describes one shop entry as a protobuf-net contract made of nine required integers at tags 1 to
 * 9. Every member is written on each serialization, even when zero. A message whose values are all
 * zero still carries nine two-byte tag/value pairs, eighteen bytes in all.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShopItemData")]
  public partial class ShopItemData : global::ProtoBuf.IExtensible
  {
    public ShopItemData() {}
    
    /// <summary>
    /// This type neither relates this value to discountValue nor computes a price from them; any
    /// such relation is left to the code that reads it.
    /// </summary>
    private int _baseValue;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"baseValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int baseValue
    {
      get { return _baseValue; }
      set { _baseValue = value; }
    }
    private int _dataId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dataId
    {
      get { return _dataId; }
      set { _dataId = value; }
    }
    private int _daySellNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"daySellNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int daySellNum
    {
      get { return _daySellNum; }
      set { _daySellNum = value; }
    }
    /// <summary>
    /// The int type allows negative values, and with TwosComplement each negative value is sent as
    /// a ten-byte varint.
    /// </summary>
    private int _discountValue;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"discountValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int discountValue
    {
      get { return _discountValue; }
      set { _discountValue = value; }
    }
    /// <summary>
    /// Stored as an int rather than a bool, so it is encoded as a plain varint and values other
    /// than 0 and 1 pass through unchanged.
    /// </summary>
    private int _isHot;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isHot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isHot
    {
      get { return _isHot; }
      set { _isHot = value; }
    }
    private int _isNew;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"isNew", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isNew
    {
      get { return _isNew; }
      set { _isNew = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// Field 8 uses tag byte 0x40, and a value of 150 follows as 0x96 0x01.
    /// </summary>
    private int _totalNum;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"totalNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalNum
    {
      get { return _totalNum; }
      set { _totalNum = value; }
    }
    private int _weekSellNum;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"weekSellNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weekSellNum
    {
      get { return _weekSellNum; }
      set { _weekSellNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
