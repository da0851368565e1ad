/*
 * Carries the same two required integers at tags 1 and 2 as SkillHexagramsInfo, under a separate
 * contract name.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillHexagramsPlanUseResultPlan")]
  public partial class SkillHexagramsPlanUseResultPlan : global::ProtoBuf.IExtensible
  {
    public SkillHexagramsPlanUseResultPlan() {}
    
    /// <summary>
    /// Contract names do not appear in the binary stream, so only tag numbers and types decide
    /// compatibility; changing the tag here breaks readers that expect tag 1.
    /// </summary>
    private int _hexagramsId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hexagramsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hexagramsId
    {
      get { return _hexagramsId; }
      set { _hexagramsId = value; }
    }
    private int _skillId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
