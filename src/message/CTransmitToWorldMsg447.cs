/*
 * Holds vlineId as field 1 and worldId as field 2, both required integers in varint encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTransmitToWorldMsg447")]
  public partial class CTransmitToWorldMsg447 : global::ProtoBuf.IExtensible
  {
    public CTransmitToWorldMsg447() {}
    
    private int _vlineId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"vlineId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vlineId
    {
      get { return _vlineId; }
      set { _vlineId = value; }
    }
    /// <summary>
    /// Fields are written in field-number order: vlineId = 1, worldId = 10 serializes as 0x08 0x01
    /// 0x10 0x0A.
    /// </summary>
    private int _worldId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldId
    {
      get { return _worldId; }
      set { _worldId = value; }
    }
    /// <summary>
    /// Keeps undeclared fields so they are included when the message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
