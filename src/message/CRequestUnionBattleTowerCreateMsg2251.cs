/*
 * Protobuf-net request contract with two required ints, type as field 1 and weekType as field 2,
 * both varint-encoded.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionBattleTowerCreateMsg2251")]
  public partial class CRequestUnionBattleTowerCreateMsg2251 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionBattleTowerCreateMsg2251() {}
    
    private int _type;
    /// <summary>
    /// Required, so type is written even at 0; peers match it by field number 1, not by name.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _weekType;
    /// <summary>
    /// Likewise always written. A negative weekType would cost ten bytes under twos-complement
    /// varint encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"weekType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weekType
    {
      get { return _weekType; }
      set { _weekType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
