/*
 * Defines a protobuf-net contract with three required fields: an int coinNum, an int coinType and
 * a bool notShowCoin under tags 1 to 3. Each one is always written, so a receiver sees explicit
 * zeros and false values.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCoinNumUpdateMsg189")]
  public partial class SCoinNumUpdateMsg189 : global::ProtoBuf.IExtensible
  {
    public SCoinNumUpdateMsg189() {}
    
    private int _coinNum;
    /// <summary>
    /// A varint, so 150 takes two bytes (0x96 0x01) after the key 0x08, and a negative count would
    /// take ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"coinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int coinNum
    {
      get { return _coinNum; }
      set { _coinNum = value; }
    }
    private int _coinType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"coinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int coinType
    {
      get { return _coinType; }
      set { _coinType = value; }
    }
    private bool _notShowCoin;
    /// <summary>
    /// Required, so it is written even when false, as key 0x18 followed by 0x00 or 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"notShowCoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool notShowCoin
    {
      get { return _notShowCoin; }
      set { _notShowCoin = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
