/*
 * Carries an equip and a state integer as a protobuf-net contract; both are required varints
 * written in tag order, and unknown fields survive a round trip through extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AmuletEquipUnlockInfo")]
  public partial class AmuletEquipUnlockInfo : global::ProtoBuf.IExtensible
  {
    public AmuletEquipUnlockInfo() {}
    
    private int _equip;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equip
    {
      get { return _equip; }
      set { _equip = value; }
    }
    private int _state;
    /// <summary>
    /// Tag 2 as a varint gives tag byte 0x10, so a state of 1 is sent as the two bytes 0x10 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Stays null until the serializer or a caller asks for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
