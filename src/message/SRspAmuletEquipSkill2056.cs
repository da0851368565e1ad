/*
 * Carries three required ints for protobuf-net, numbered 1 to 3 in alphabetical order of their
 * names and all written on every serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspAmuletEquipSkill2056")]
  public partial class SRspAmuletEquipSkill2056 : global::ProtoBuf.IExtensible
  {
    public SRspAmuletEquipSkill2056() {}
    
    private int _equip;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equip
    {
      get { return _equip; }
      set { _equip = value; }
    }
    private int _rst;
    /// <summary>
    /// Placed at field 2 here but field 3 in the level-up response, so the number, not the name,
    /// must be used when matching it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    private int _skill;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill
    {
      get { return _skill; }
      set { _skill = value; }
    }
    /// <summary>
    /// Retains unknown fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
