/*
 * A protobuf-net contract combining a required planId (field 1), a repeated list of
 * SkillHexagramsPlanUseResultPlan entries (field 2) and a required bool result (field 3). The
 * scalars are always written; the list is written as one entry per item and is empty rather than
 * null when none arrive.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSkillHexagramsPlanUseResultMsg2733")]
  public partial class SSkillHexagramsPlanUseResultMsg2733 : global::ProtoBuf.IExtensible
  {
    public SSkillHexagramsPlanUseResultMsg2733() {}
    
    private int _planId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"planId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int planId
    {
      get { return _planId; }
      set { _planId = value; }
    }
    /// <summary>
    /// Getter only; callers fill it with Add, since the list instance cannot be replaced.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillHexagramsPlanUseResultPlan> _plans = new global::System.Collections.Generic.List<SkillHexagramsPlanUseResultPlan>();
    [global::ProtoBuf.ProtoMember(2, Name=@"plans", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillHexagramsPlanUseResultPlan> plans
    {
      get { return _plans; }
    }
  
    /// <summary>
    /// A varint 0 or 1, written even when false.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
