/*
 * Carries two integers, an item model id and a recommended price, as a protobuf-net contract. Both
 * are marked required, so each is written on serialization even when it is 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketRecommendPriceMsg212")]
  public partial class SBlackMarketRecommendPriceMsg212 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketRecommendPriceMsg212() {}
    
    private int _itemModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private int _recommendPrice;
    /// <summary>
    /// TwosComplement stores the price as a plain varint, so a negative value would take ten bytes
    /// on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"recommendPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int recommendPrice
    {
      get { return _recommendPrice; }
      set { _recommendPrice = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
