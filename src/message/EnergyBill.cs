/*
 * Holds three integers, a ceiling, a current value and an id, as a protobuf-net message with tags
 * 1 to 3. Nothing here checks that current stays at or below ceiling, so callers must not assume
 * it does.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EnergyBill")]
  public partial class EnergyBill : global::ProtoBuf.IExtensible
  {
    public EnergyBill() {}
    
    private int _ceiling;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ceiling", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ceiling
    {
      get { return _ceiling; }
      set { _ceiling = value; }
    }
    private int _current;
    /// <summary>
    /// TwosComplement encodes as a plain varint, so a negative value such as -1 costs ten bytes on
    /// the wire, while a small positive value costs one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"current", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int current
    {
      get { return _current; }
      set { _current = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
