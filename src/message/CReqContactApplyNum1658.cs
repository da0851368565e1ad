/*
 * Declares no data members, so CReqContactApplyNum1658 encodes only the unknown fields held in its
 * extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqContactApplyNum1658")]
  public partial class CReqContactApplyNum1658 : global::ProtoBuf.IExtensible
  {
    public CReqContactApplyNum1658() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
