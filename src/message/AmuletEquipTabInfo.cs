/*
 * Holds an equip and a level integer as a protobuf-net contract: the serializer reads and writes
 * the two public properties by tag, and it keeps any unrecognised fields in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AmuletEquipTabInfo")]
  public partial class AmuletEquipTabInfo : global::ProtoBuf.IExtensible
  {
    public AmuletEquipTabInfo() {}
    
    private int _equip;
    /// <summary>
    /// Required with TwosComplement, so the value is always written as a plain varint under tag
    /// byte 0x08, even when it is zero; a negative number takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equip
    {
      get { return _equip; }
      set { _equip = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Created only when the serializer meets unknown fields, so unknown fields are kept and
    /// written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
