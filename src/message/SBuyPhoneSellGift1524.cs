/*
 * Result of buying a phone-sell gift: the phone type echoed back and an integer result code.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBuyPhoneSellGift1524")]
  public partial class SBuyPhoneSellGift1524 : global::ProtoBuf.IExtensible
  {
    public SBuyPhoneSellGift1524() {}
    
    private int _phoneType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"phoneType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int phoneType
    {
      get { return _phoneType; }
      set { _phoneType = value; }
    }
    /// <summary>
    /// Named rst like the field in SBuyDrawRst1271; both are plain ints with no enum attached here.
    /// </summary>
    private int _rst;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    /// <summary>
    /// A store for unknown fields, created on the first request.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
