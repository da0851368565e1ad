/*
 * A fieldless protobuf-net request. It serializes to nothing unless extension data was captured,
 * in which case those fields are written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CExitPVPLanderMatchMsg2541")]
  public partial class CExitPVPLanderMatchMsg2541 : global::ProtoBuf.IExtensible
  {
    public CExitPVPLanderMatchMsg2541() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
