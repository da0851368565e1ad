/*
 * Contract with no declared fields, so it serializes to nothing; GetExtensionObject lazily keeps
 * any unknown fields read in so they round-trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBigBossUnionListMsg1562")]
  public partial class CBigBossUnionListMsg1562 : global::ProtoBuf.IExtensible
  {
    public CBigBossUnionListMsg1562() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
