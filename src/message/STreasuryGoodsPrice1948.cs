/*
 * Pairs two required int values, forecastPrice at tag 1 and price at tag 2, each sent as a varint.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STreasuryGoodsPrice1948")]
  public partial class STreasuryGoodsPrice1948 : global::ProtoBuf.IExtensible
  {
    public STreasuryGoodsPrice1948() {}
    
    private int _forecastPrice;
    /// <summary>
    /// The field is required, so a 0 is written rather than dropped; this message does not relate
    /// the value to price.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"forecastPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int forecastPrice
    {
      get { return _forecastPrice; }
      set { _forecastPrice = value; }
    }
    private int _price;
    /// <summary>
    /// A negative value is legal in an int but costs ten bytes under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int price
    {
      get { return _price; }
      set { _price = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
