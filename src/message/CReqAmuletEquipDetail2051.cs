/*
 * Holds one int, equip, as required field 1 of the protobuf-net contract
 * CReqAmuletEquipDetail2051, and keeps any unrecognised fields for reserialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqAmuletEquipDetail2051")]
  public partial class CReqAmuletEquipDetail2051 : global::ProtoBuf.IExtensible
  {
    public CReqAmuletEquipDetail2051() {}
    
    private int _equip;
    /// <summary>
    /// Required, so equip is emitted even at 0; a negative value encodes as a ten-byte
    /// two's-complement varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equip
    {
      get { return _equip; }
      set { _equip = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
