/*
 * Protobuf-net contract pairing a required int, planId, at tag 1 with a repeated list of
 * SkillHexagramsInfo at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSkillHexagramsPlanUseMsg2732")]
  public partial class CSkillHexagramsPlanUseMsg2732 : global::ProtoBuf.IExtensible
  {
    public CSkillHexagramsPlanUseMsg2732() {}
    
    private int _planId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"planId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int planId
    {
      get { return _planId; }
      set { _planId = value; }
    }
    /// <summary>
    /// Each list entry is written as its own length-delimited tag-2 submessage. The list is
    /// readonly, so callers Add to it and decoding appends into it; an empty list sends nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SkillHexagramsInfo> _plans = new global::System.Collections.Generic.List<SkillHexagramsInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"plans", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SkillHexagramsInfo> plans
    {
      get { return _plans; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
