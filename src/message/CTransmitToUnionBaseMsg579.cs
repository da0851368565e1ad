/*
 * A protobuf-net contract with one required integer, unionId, written as a varint under field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTransmitToUnionBaseMsg579")]
  public partial class CTransmitToUnionBaseMsg579 : global::ProtoBuf.IExtensible
  {
    public CTransmitToUnionBaseMsg579() {}
    
    private int _unionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// Stays null until a read meets an unknown field or a caller asks for it with createIfMissing
    /// set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
