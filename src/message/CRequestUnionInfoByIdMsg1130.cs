/*
 * Protobuf-net request contract carrying one int, unionId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionInfoByIdMsg1130")]
  public partial class CRequestUnionInfoByIdMsg1130 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionInfoByIdMsg1130() {}
    
    private int _unionId;
    /// <summary>
    /// Required, so unionId is written even when 0. It is varint-encoded, so 0 to 127 take one byte
    /// and a negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
