/*
 * Protobuf-net contract with no declared fields, so serializing it writes no bytes unless unknown
 * fields from an earlier read were kept in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqHieronInterface2215")]
  public partial class CReqHieronInterface2215 : global::ProtoBuf.IExtensible
  {
    public CReqHieronInterface2215() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
