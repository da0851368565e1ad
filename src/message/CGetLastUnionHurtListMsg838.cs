/*
 * Declares CGetLastUnionHurtListMsg838, an empty protobuf-net contract; its extension object holds
 * any unrecognized fields so that they survive re-encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetLastUnionHurtListMsg838")]
  public partial class CGetLastUnionHurtListMsg838 : global::ProtoBuf.IExtensible
  {
    public CGetLastUnionHurtListMsg838() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
