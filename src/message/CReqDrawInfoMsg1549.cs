/*
 * Declares no data members, so CReqDrawInfoMsg1549 serializes to nothing except unknown fields
 * held in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqDrawInfoMsg1549")]
  public partial class CReqDrawInfoMsg1549 : global::ProtoBuf.IExtensible
  {
    public CReqDrawInfoMsg1549() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
