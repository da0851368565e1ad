/*
 * A protobuf-net contract of five required fields: currHealth (1), isFail (2), isOver (3),
 * maxHealth (4) and surplusTime (5). Each is written on every serialization, zero and false
 * included, in field-number order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SStartTheDartResultMsg1024")]
  public partial class SStartTheDartResultMsg1024 : global::ProtoBuf.IExtensible
  {
    public SStartTheDartResultMsg1024() {}
    
    /// <summary>
    /// Stored apart from maxHealth; the code does not clamp or compare the two, so any pair of
    /// values round-trips as sent.
    /// </summary>
    private int _currHealth;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currHealth
    {
      get { return _currHealth; }
      set { _currHealth = value; }
    }
    /// <summary>
    /// isFail and isOver are independent bools; any of the four combinations can be sent.
    /// </summary>
    private bool _isFail;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isFail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isFail
    {
      get { return _isFail; }
      set { _isFail = value; }
    }
    private bool _isOver;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isOver", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOver
    {
      get { return _isOver; }
      set { _isOver = value; }
    }
    private int _maxHealth;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"maxHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxHealth
    {
      get { return _maxHealth; }
      set { _maxHealth = value; }
    }
    /// <summary>
    /// A TwosComplement varint, so a negative value costs ten bytes on the wire.
    /// </summary>
    private int _surplusTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int surplusTime
    {
      get { return _surplusTime; }
      set { _surplusTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
