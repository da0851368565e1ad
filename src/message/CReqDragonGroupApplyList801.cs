/*
 * Declares no data members, so CReqDragonGroupApplyList801 encodes only the unknown fields its
 * extension object kept from an earlier read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqDragonGroupApplyList801")]
  public partial class CReqDragonGroupApplyList801 : global::ProtoBuf.IExtensible
  {
    public CReqDragonGroupApplyList801() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
