/*
 * Defines a protobuf-net contract with a required bool changeType and three repeated lists: two of
 * SkillUpdateInfo under tags 2 and 4 and one of SkillPositionInfo under tag 3. Because the two
 * SkillUpdateInfo lists have different tags, their entries stay apart on the wire and after
 * decoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SChangeToMonsterResultMsg1320")]
  public partial class SChangeToMonsterResultMsg1320 : global::ProtoBuf.IExtensible
  {
    public SChangeToMonsterResultMsg1320() {}
    
    private bool _changeType;
    /// <summary>
    /// A bool travels as a varint and IsRequired writes it even when false, so true becomes 0x08
    /// 0x01 and false becomes 0x08 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"changeType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool changeType
    {
      get { return _changeType; }
      set { _changeType = value; }
    }
    /// <summary>
    /// The list is readonly with no setter, so decoding adds to this instance; an empty list writes
    /// nothing and reads back empty, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillUpdateInfo> _normalSkills = new global::System.Collections.Generic.List<SkillUpdateInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"normalSkills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillUpdateInfo> normalSkills
    {
      get { return _normalSkills; }
    }
  
    private readonly global::System.Collections.Generic.List<SkillPositionInfo> _skillPositionInfos = new global::System.Collections.Generic.List<SkillPositionInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"skillPositionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillPositionInfo> skillPositionInfos
    {
      get { return _skillPositionInfos; }
    }
  
    private readonly global::System.Collections.Generic.List<SkillUpdateInfo> _skills = new global::System.Collections.Generic.List<SkillUpdateInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillUpdateInfo> skills
    {
      get { return _skills; }
    }
  
    /// <summary>
    /// The explicit IExtensible member passes this field by ref, so the helper creates the store
    /// only when createIfMissing is true and leaves it null otherwise.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
