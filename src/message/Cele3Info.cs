/*
 * Declares a protobuf-net contract with required integers item, rechargeId and state in fields 1,
 * 4 and 5, and required floats originalPrice and price in fields 2 and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele3Info")]
  public partial class Cele3Info : global::ProtoBuf.IExtensible
  {
    public Cele3Info() {}
    
    private int _item;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item
    {
      get { return _item; }
      set { _item = value; }
    }
    /// <summary>
    /// FixedSize floats take four bytes each and keep single precision, so a value such as 0.1
    /// arrives as the nearest float, not an exact decimal.
    /// </summary>
    private float _originalPrice;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"originalPrice", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float originalPrice
    {
      get { return _originalPrice; }
      set { _originalPrice = value; }
    }
    /// <summary>
    /// Nothing here ties price to originalPrice; any relation between them, such as price being
    /// lower, is not enforced by this class.
    /// </summary>
    private float _price;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float price
    {
      get { return _price; }
      set { _price = value; }
    }
    private int _rechargeId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rechargeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rechargeId
    {
      get { return _rechargeId; }
      set { _rechargeId = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
