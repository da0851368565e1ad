/*
 * Defines a protobuf-net message that pairs a required planId at tag 1 with a repeated list of
 * SkillPositionInfo entries at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChangeSkillPlanPositionMsg2730")]
  public partial class CChangeSkillPlanPositionMsg2730 : global::ProtoBuf.IExtensible
  {
    public CChangeSkillPlanPositionMsg2730() {}
    
    private int _planId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"planId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int planId
    {
      get { return _planId; }
      set { _planId = value; }
    }
    /// <summary>
    /// Readonly with no setter, so callers fill it with Add and the deserializer adds decoded
    /// entries to this same list in wire order; each entry is written as its own tag 2 field, and
    /// an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillPositionInfo> _skillPositionInfos = new global::System.Collections.Generic.List<SkillPositionInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"skillPositionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillPositionInfo> skillPositionInfos
    {
      get { return _skillPositionInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
