/*
 * Carries no fields of its own, so protobuf-net writes an empty body for a new instance and echoes
 * back only the unknown fields kept from a read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqSecretLoveEachOtherList1614")]
  public partial class CReqSecretLoveEachOtherList1614 : global::ProtoBuf.IExtensible
  {
    public CReqSecretLoveEachOtherList1614() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
