/*
 * Declares no data members, so CReqCanContactList1611 encodes only the unknown fields its
 * extension object kept.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqCanContactList1611")]
  public partial class CReqCanContactList1611 : global::ProtoBuf.IExtensible
  {
    public CReqCanContactList1611() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
