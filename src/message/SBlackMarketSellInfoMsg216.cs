/*
 * Holds two page counts and two tax figures for a selling view, and all four are required. The
 * counts travel as varints, while the rates use FixedSize, so each float takes exactly four bytes
 * whatever its value.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketSellInfoMsg216")]
  public partial class SBlackMarketSellInfoMsg216 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketSellInfoMsg216() {}
    
    /// <summary>
    /// Because this field is required, a count of 0 is still written, and a reader can treat 0 as a
    /// real value rather than a missing one.
    /// </summary>
    private int _favoritePageCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"favoritePageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int favoritePageCount
    {
      get { return _favoritePageCount; }
      set { _favoritePageCount = value; }
    }
    private int _mySalePageCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mySalePageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mySalePageCount
    {
      get { return _mySalePageCount; }
      set { _mySalePageCount = value; }
    }
    /// <summary>
    /// The rate is sent as a raw 32-bit float. This contract does not fix its scale (fraction or
    /// percent), so readers must agree with the sender.
    /// </summary>
    private float _taxRate;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"taxRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float taxRate
    {
      get { return _taxRate; }
      set { _taxRate = value; }
    }
    /// <summary>
    /// The discount travels as a separate value next to taxRate, and this class does no arithmetic
    /// that combines the two.
    /// </summary>
    private float _taxRateDiscount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"taxRateDiscount", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float taxRateDiscount
    {
      get { return _taxRateDiscount; }
      set { _taxRateDiscount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
