/*
 * Holds four required integers as a protobuf-net contract: all and self additions, a current price
 * and currTime.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EncouragementInfo")]
  public partial class EncouragementInfo : global::ProtoBuf.IExtensible
  {
    public EncouragementInfo() {}
    
    /// <summary>
    /// All four fields are required, so each encoding carries tags 1 to 4 even when the values are
    /// 0. With every value at zero, the message is eight bytes long.
    /// </summary>
    private int _allAddition;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"allAddition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int allAddition
    {
      get { return _allAddition; }
      set { _allAddition = value; }
    }
    private int _currPrice;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currPrice
    {
      get { return _currPrice; }
      set { _currPrice = value; }
    }
    /// <summary>
    /// This is a 32-bit signed varint, so whatever value it carries must fit between -2147483648
    /// and 2147483647.
    /// </summary>
    private int _currTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    private int _selfAddition;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"selfAddition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int selfAddition
    {
      get { return _selfAddition; }
      set { _selfAddition = value; }
    }
    /// <summary>
    /// Stores tags this class does not declare, so they are written back out on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
