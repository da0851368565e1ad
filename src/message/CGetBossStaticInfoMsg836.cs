/*
 * Declares CGetBossStaticInfoMsg836, a protobuf-net contract with no members, so it encodes to an
 * empty body plus any retained unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetBossStaticInfoMsg836")]
  public partial class CGetBossStaticInfoMsg836 : global::ProtoBuf.IExtensible
  {
    public CGetBossStaticInfoMsg836() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
