/*
 * Result of a zero-buy purchase: a data id and the days left, both required integers.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBuyZeroBuyItemResult2014")]
  public partial class SBuyZeroBuyItemResult2014 : global::ProtoBuf.IExtensible
  {
    public SBuyZeroBuyItemResult2014() {}
    
    /// <summary>
    /// The contract Name dataid is all lower case, but field number 1 is what binds the value on
    /// the wire.
    /// </summary>
    private int _dataid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dataid
    {
      get { return _dataid; }
      set { _dataid = value; }
    }
    /// <summary>
    /// An integer count of days. A negative value would still encode, taking ten bytes.
    /// </summary>
    private int _leftDay;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"leftDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftDay
    {
      get { return _leftDay; }
      set { _leftDay = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
