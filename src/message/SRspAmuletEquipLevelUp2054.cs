/*
 * Carries three required ints and a repeated AmuletSkillInfo list for protobuf-net; the ints are
 * always written, the list only when it holds entries, each as its own nested message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspAmuletEquipLevelUp2054")]
  public partial class SRspAmuletEquipLevelUp2054 : global::ProtoBuf.IExtensible
  {
    public SRspAmuletEquipLevelUp2054() {}
    
    private int _equip;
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
    private int _rst;
    /// <summary>
    /// A negative value costs ten bytes under TwosComplement, so small non-negative codes keep the
    /// message short.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    private readonly global::System.Collections.Generic.List<AmuletSkillInfo> _skillInfo = new global::System.Collections.Generic.List<AmuletSkillInfo>();
    /// <summary>
    /// Getter-only and never null; callers clear and refill it, and a read into a used object
    /// appends.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"skillInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AmuletSkillInfo> skillInfo
    {
      get { return _skillInfo; }
    }
  
    /// <summary>
    /// Keeps unknown field data alive across a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
