/*
 * Defines a protobuf-net contract whose only field is a repeated SkillPositionInfo list under tag
 * 1, plus an extension store that keeps unknown tags across a read and write.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SChangeSkillPositionResultMsg510")]
  public partial class SChangeSkillPositionResultMsg510 : global::ProtoBuf.IExtensible
  {
    public SChangeSkillPositionResultMsg510() {}
    
    /// <summary>
    /// Each entry is written as its own length-delimited record with key 0x0A (tag 1, wire type 2),
    /// so three entries produce three records.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillPositionInfo> _skillPositionInfos = new global::System.Collections.Generic.List<SkillPositionInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"skillPositionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillPositionInfo> skillPositionInfos
    {
      get { return _skillPositionInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
