/*
 * Returns two repeated lists, SkillPositionInfo entries under tag 1 and SkillUpdateInfo entries
 * under tag 2. Each list is readonly and never null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddSkillResultMsg514")]
  public partial class SAddSkillResultMsg514 : global::ProtoBuf.IExtensible
  {
    public SAddSkillResultMsg514() {}
    
    /// <summary>
    /// Decoding into an existing instance appends to this list rather than replacing it, so earlier
    /// entries stay.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillPositionInfo> _skillPositionInfos = new global::System.Collections.Generic.List<SkillPositionInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"skillPositionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillPositionInfo> skillPositionInfos
    {
      get { return _skillPositionInfos; }
    }
  
    /// <summary>
    /// Empty lists write nothing, so a message with neither list decodes to two empty lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillUpdateInfo> _skills = new global::System.Collections.Generic.List<SkillUpdateInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillUpdateInfo> skills
    {
      get { return _skills; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
