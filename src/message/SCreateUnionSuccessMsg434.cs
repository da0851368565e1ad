/*
 * Defines a protobuf-net contract with no fields of its own, encoding to zero bytes unless unknown
 * tags were captured into its extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCreateUnionSuccessMsg434")]
  public partial class SCreateUnionSuccessMsg434 : global::ProtoBuf.IExtensible
  {
    public SCreateUnionSuccessMsg434() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
