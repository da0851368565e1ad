/*
 * An empty protobuf-net message whose serialization writes no fields. GetExtensionObject allocates
 * extension storage only when createIfMissing is true.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenUnionBossMsg828")]
  public partial class COpenUnionBossMsg828 : global::ProtoBuf.IExtensible
  {
    public COpenUnionBossMsg828() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
