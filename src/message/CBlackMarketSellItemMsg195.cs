/*
 * Defines a protobuf-net message of six fields. Four required values (currPrice, itemModelId, num
 * and resale) are written on every serialization. The two optional strings, equipId and id, are
 * left off the wire while they equal their empty default. Fields read from the wire that match no
 * declared tag are kept in the extension store, so a re-serialize writes them back out.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBlackMarketSellItemMsg195")]
  public partial class CBlackMarketSellItemMsg195 : global::ProtoBuf.IExtensible
  {
    public CBlackMarketSellItemMsg195() {}
    
    /// <summary>
    /// Tag 1 and required, so a price of 0 is still written; as a TwosComplement varint, any
    /// negative price takes ten bytes.
    /// </summary>
    private int _currPrice;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currPrice
    {
      get { return _currPrice; }
      set { _currPrice = value; }
    }
    /// <summary>
    /// Starts as the empty string, and with DefaultValue("") that value is not serialized; tags 2
    /// and 3 behave the same way.
    /// </summary>
    private string _equipId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private string _id = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _itemModelId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private int _num;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    /// <summary>
    /// Tag 6 and required, so false is still sent, as varint 0 after key byte 0x30.
    /// </summary>
    private bool _resale;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"resale", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool resale
    {
      get { return _resale; }
      set { _resale = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
