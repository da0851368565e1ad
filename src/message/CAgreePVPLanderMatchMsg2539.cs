/*
 * Protobuf-net contract declaring no fields; it carries nothing of its own, and GetExtensionObject
 * creates a store only when asked with createIfMissing true.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAgreePVPLanderMatchMsg2539")]
  public partial class CAgreePVPLanderMatchMsg2539 : global::ProtoBuf.IExtensible
  {
    public CAgreePVPLanderMatchMsg2539() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
