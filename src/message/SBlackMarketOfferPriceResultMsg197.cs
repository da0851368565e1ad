/*
 * Carries two required integers, a required boolean and an optional string for protobuf-net. Its
 * tags 1 to 4 match the fixed-price buy result contract above, but it has no tag 5 field. Unknown
 * tags are retained in the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketOfferPriceResultMsg197")]
  public partial class SBlackMarketOfferPriceResultMsg197 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketOfferPriceResultMsg197() {}
    
    private int _currPrice;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currPrice
    {
      get { return _currPrice; }
      set { _currPrice = value; }
    }
    private string _id = "";
    /// <summary>
    /// Omitted on write while null or equal to its declared default, so readers get the initializer
    /// value back when tag 2 is missing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _reasonType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"reasonType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reasonType
    {
      get { return _reasonType; }
      set { _reasonType = value; }
    }
    private bool _success;
    /// <summary>
    /// Required, so false is written explicitly after tags 1 to 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
