/*
 * Carries two required int ids and two repeated lists for protobuf-net; the lists are getter-only
 * and never null, so they are filled in place by the serializer or through Add and Clear.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleSkillPlanMsg2734")]
  public partial class SRoleSkillPlanMsg2734 : global::ProtoBuf.IExtensible
  {
    public SRoleSkillPlanMsg2734() {}
    
    private int _hexagramsPlanId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hexagramsPlanId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hexagramsPlanId
    {
      get { return _hexagramsPlanId; }
      set { _hexagramsPlanId = value; }
    }
    /// <summary>
    /// Each SkillHexagramsInfo is written as its own length-prefixed nested message under tag byte
    /// 18.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillHexagramsInfo> _skillHexagramsInfo = new global::System.Collections.Generic.List<SkillHexagramsInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"skillHexagramsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillHexagramsInfo> skillHexagramsInfo
    {
      get { return _skillHexagramsInfo; }
    }
  
    /// <summary>
    /// Not packed: each id gets its own tag, so three ids cost three tag bytes (24 each) plus three
    /// varints.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _skillIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"skillIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> skillIds
    {
      get { return _skillIds; }
    }
  
    /// <summary>
    /// Field 4 comes after both lists, yet readers match it by number, so its position among the
    /// lists does not matter.
    /// </summary>
    private int _skillPlanId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"skillPlanId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillPlanId
    {
      get { return _skillPlanId; }
      set { _skillPlanId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
