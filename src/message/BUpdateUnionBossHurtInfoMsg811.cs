/*
 * Carries a repeated list of UnionBossHurtList entries. Each entry is written as a separate
 * length-delimited field 1, so three entries produce three records keyed 0A.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateUnionBossHurtInfoMsg811")]
  public partial class BUpdateUnionBossHurtInfoMsg811 : global::ProtoBuf.IExtensible
  {
    public BUpdateUnionBossHurtInfoMsg811() {}
    
    /// <summary>
    /// Get-only and readonly, so decoding adds items to this list; decoding into an instance that
    /// already holds entries appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionBossHurtList> _unionBossHurtList = new global::System.Collections.Generic.List<UnionBossHurtList>();
    [global::ProtoBuf.ProtoMember(1, Name=@"unionBossHurtList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBossHurtList> unionBossHurtList
    {
      get { return _unionBossHurtList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
