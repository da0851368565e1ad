/*
 * Bundles eight required values into the protobuf-net contract CGetBlackMarketItemListMsg192:
 * seven integers and one bool for ordering by price. The tag numbers 1 to 8 follow the
 * alphabetical order of the member names. Only the numbers reach the wire, so renaming a property
 * leaves the encoding unchanged, but renumbering one makes decoders that expect the old numbers
 * misread the fields. Unknown incoming fields are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetBlackMarketItemListMsg192")]
  public partial class CGetBlackMarketItemListMsg192 : global::ProtoBuf.IExtensible
  {
    public CGetBlackMarketItemListMsg192() {}
    
    /// <summary>
    /// Every member here is IsRequired, so all eight are written even at their defaults; a freshly
    /// built instance still encodes eight fields, seven zeros and a false.
    /// </summary>
    private int _itemSubType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemSubType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemSubType
    {
      get { return _itemSubType; }
      set { _itemSubType = value; }
    }
    private int _itemType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }
    /// <summary>
    /// Field 3, a plain int with no check against minWeight. The class accepts any pair of values,
    /// for example 50 with a minWeight of 80.
    /// </summary>
    private int _maxWeight;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"maxWeight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxWeight
    {
      get { return _maxWeight; }
      set { _maxWeight = value; }
    }
    /// <summary>
    /// Field 4; note that the contract for the page count names the same pair of values weightMin
    /// and weightMax and gives them tags 7 and 6.
    /// </summary>
    private int _minWeight;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"minWeight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int minWeight
    {
      get { return _minWeight; }
      set { _minWeight = value; }
    }
    private int _nameId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nameId
    {
      get { return _nameId; }
      set { _nameId = value; }
    }
    /// <summary>
    /// Encoded as a one-byte varint, 1 for true and 0 for false; because it is required, false is
    /// still written.
    /// </summary>
    private bool _orderByPriceASC;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"orderByPriceASC", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool orderByPriceASC
    {
      get { return _orderByPriceASC; }
      set { _orderByPriceASC = value; }
    }
    /// <summary>
    /// Two's-complement varint: a pageIndex of 0 costs one byte after its tag, while -1 costs ten.
    /// </summary>
    private int _pageIndex;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"pageIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pageIndex
    {
      get { return _pageIndex; }
      set { _pageIndex = value; }
    }
    /// <summary>
    /// Field 8, the last tag; a new member needs a tag number that is not already in use, such as
    /// 9.
    /// </summary>
    private int _quality;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
