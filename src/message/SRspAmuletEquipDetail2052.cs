/*
 * Carries two repeated lists of nested messages and two required ints for protobuf-net. Both lists
 * are getter-only and start empty, so a reader fills them in place and callers change them with
 * Add and Clear; the ints are written every time even when zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspAmuletEquipDetail2052")]
  public partial class SRspAmuletEquipDetail2052 : global::ProtoBuf.IExtensible
  {
    public SRspAmuletEquipDetail2052() {}
    
    /// <summary>
    /// Each EnergyBill is a length-prefixed nested message under tag byte 10; an empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EnergyBill> _energyBill = new global::System.Collections.Generic.List<EnergyBill>();
    [global::ProtoBuf.ProtoMember(1, Name=@"energyBill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EnergyBill> energyBill
    {
      get { return _energyBill; }
    }
  
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _openState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"openState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int openState
    {
      get { return _openState; }
      set { _openState = value; }
    }
    private readonly global::System.Collections.Generic.List<AmuletSkillInfo> _skillInfo = new global::System.Collections.Generic.List<AmuletSkillInfo>();
    /// <summary>
    /// Reading into an existing object appends to any entries already present rather than replacing
    /// them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"skillInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AmuletSkillInfo> skillInfo
    {
      get { return _skillInfo; }
    }
  
    /// <summary>
    /// Stores unknown fields for the next write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
