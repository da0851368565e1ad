/*
 * Carries no data of its own, so its serialized form is empty. Any unrecognized fields are kept by
 * protobuf-net's extension mechanism.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenUnionPartyMsg829")]
  public partial class COpenUnionPartyMsg829 : global::ProtoBuf.IExtensible
  {
    public COpenUnionPartyMsg829() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
