/*
 * Carries two required ints in the protobuf-net contract CReqAmuletEquipSkill2055: skill at tag 1
 * and equip at tag 2. Both are written even when 0, and fields it does not declare are kept for
 * round-tripping.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqAmuletEquipSkill2055")]
  public partial class CReqAmuletEquipSkill2055 : global::ProtoBuf.IExtensible
  {
    public CReqAmuletEquipSkill2055() {}
    
    private int _skill;
    /// <summary>
    /// The tag numbers, not the property order, identify skill and equip on the wire, so
    /// renumbering either one breaks existing peers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill
    {
      get { return _skill; }
      set { _skill = value; }
    }
    private int _equip;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
