/*
 * Contract sending an optional string id on tag 1 with required ints num and price on tags 2 and
 * 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBlackMarketBuyWithFixedPriceMsg198")]
  public partial class CBlackMarketBuyWithFixedPriceMsg198 : global::ProtoBuf.IExtensible
  {
    public CBlackMarketBuyWithFixedPriceMsg198() {}
    
    /// <summary>
    /// Optional with an empty default, so an empty id is left out and only num and price are sent.
    /// </summary>
    private string _id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _num;
    /// <summary>
    /// num 3 encodes as 10 03; 0 is still written as 10 00 because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private int _price;
    /// <summary>
    /// price 1000 encodes as 18 E8 07, so id "a", num 3 and price 1000 give 0A 01 61 10 03 18 E8
    /// 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
