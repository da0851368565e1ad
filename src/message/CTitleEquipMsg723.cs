/*
 * Holds titleId as field 1 and type as field 2, both required varint integers in a protobuf-net
 * contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTitleEquipMsg723")]
  public partial class CTitleEquipMsg723 : global::ProtoBuf.IExtensible
  {
    public CTitleEquipMsg723() {}
    
    private int _titleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    private int _type;
    /// <summary>
    /// Written after titleId; titleId = 12, type = 1 serializes as 0x08 0x0C 0x10 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Receives any undeclared fields during deserialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
