/*
 * Defines a protobuf-net message of four required ints, dataId, itemBuyNum, itemId and shopType,
 * at tags 1 to 4, each written even when zero. Decoding matches fields by tag number, not by the
 * order of the properties, and unknown tags go to the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBuyShopItemSMsg209")]
  public partial class CBuyShopItemSMsg209 : global::ProtoBuf.IExtensible
  {
    public CBuyShopItemSMsg209() {}
    
    private int _dataId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dataId
    {
      get { return _dataId; }
      set { _dataId = value; }
    }
    /// <summary>
    /// Tag 2 gives key byte 0x10; an itemBuyNum of 200 needs two varint bytes, C8 01, so the whole
    /// field is 10 C8 01.
    /// </summary>
    private int _itemBuyNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemBuyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemBuyNum
    {
      get { return _itemBuyNum; }
      set { _itemBuyNum = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _shopType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int shopType
    {
      get { return _shopType; }
      set { _shopType = value; }
    }
    /// <summary>
    /// Holds unrecognised wire fields, so a decode followed by an encode keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
