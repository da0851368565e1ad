/*
 * Carries roleId (field 1) and type (field 2) as required varint integers for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTransmitToAnotherOneMsg231")]
  public partial class CTransmitToAnotherOneMsg231 : global::ProtoBuf.IExtensible
  {
    public CTransmitToAnotherOneMsg231() {}
    
    /// <summary>
    /// roleId = 1000 encodes as 0x08 0xE8 0x07, because values from 128 to 16383 take two varint
    /// bytes.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Retains unrecognized fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
