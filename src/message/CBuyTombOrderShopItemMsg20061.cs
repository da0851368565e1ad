/*
 * Defines a protobuf-net message of four required ints, dataId, itemBuyNum, itemId and type, at
 * tags 1 to 4, each written even when zero. Fields are matched by tag on decode, and tags outside
 * 1 to 4 are kept in the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBuyTombOrderShopItemMsg20061")]
  public partial class CBuyTombOrderShopItemMsg20061 : global::ProtoBuf.IExtensible
  {
    public CBuyTombOrderShopItemMsg20061() {}
    
    private int _dataId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dataId
    {
      get { return _dataId; }
      set { _dataId = value; }
    }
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
    /// <summary>
    /// Tag 4 gives key byte 0x20; a type of -1 is sign-extended to 64 bits as two's complement, so
    /// ten varint bytes follow the key.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Created lazily when createIfMissing is true, this stores unknown fields so they round-trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
