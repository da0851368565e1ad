/*
 * Carries no fields of its own; its serialized output is empty unless extension data was captured
 * by an earlier deserialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionBossRankMsg845")]
  public partial class CUnionBossRankMsg845 : global::ProtoBuf.IExtensible
  {
    public CUnionBossRankMsg845() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
