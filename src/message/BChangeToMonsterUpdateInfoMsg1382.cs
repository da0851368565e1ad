/*
 * Carries four required integers (lastBossHeath, lastBossTime, maxBossHeath and type) and an
 * optional name string as a protobuf-net contract. The members are written in tag order, and the
 * name appears on the wire only when it differs from its default of "".
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BChangeToMonsterUpdateInfoMsg1382")]
  public partial class BChangeToMonsterUpdateInfoMsg1382 : global::ProtoBuf.IExtensible
  {
    public BChangeToMonsterUpdateInfoMsg1382() {}
    
    private int _lastBossHeath;
    /// <summary>
    /// Plain varint under tag byte 0x08; a value of 1000 becomes 0xE8 0x07, three bytes with the
    /// tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lastBossHeath", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastBossHeath
    {
      get { return _lastBossHeath; }
      set { _lastBossHeath = value; }
    }
    private int _lastBossTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastBossTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastBossTime
    {
      get { return _lastBossTime; }
      set { _lastBossTime = value; }
    }
    private int _maxBossHeath;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"maxBossHeath", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxBossHeath
    {
      get { return _maxBossHeath; }
      set { _maxBossHeath = value; }
    }
    private string _name = "";
    /// <summary>
    /// Optional with a default of "", so the serializer omits the string when it is empty;
    /// otherwise it writes tag byte 0x22 followed by the UTF-8 length and bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Lazily created store for undeclared fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
