/*
 * A fieldless protobuf-net request that serializes to nothing. The extension object preserves any
 * undeclared fields it receives.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEnterMarryInstance2600")]
  public partial class CEnterMarryInstance2600 : global::ProtoBuf.IExtensible
  {
    public CEnterMarryInstance2600() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
