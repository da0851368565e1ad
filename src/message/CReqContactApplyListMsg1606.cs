/*
 * Declares no data members, so CReqContactApplyListMsg1606 serializes to nothing except any
 * unknown fields its extension object retained.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqContactApplyListMsg1606")]
  public partial class CReqContactApplyListMsg1606 : global::ProtoBuf.IExtensible
  {
    public CReqContactApplyListMsg1606() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
