/*
 * Empty protobuf-net contract: it serializes to zero bytes, and GetExtensionObject lazily keeps
 * any undeclared fields read from the wire so they round-trip when the object is sent on.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CApplyBeApprenticeOrMasterMsg1583")]
  public partial class CApplyBeApprenticeOrMasterMsg1583 : global::ProtoBuf.IExtensible
  {
    public CApplyBeApprenticeOrMasterMsg1583() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
