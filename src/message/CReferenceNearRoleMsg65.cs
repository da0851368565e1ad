/*
 * Declares no data members, so CReferenceNearRoleMsg65 serializes to nothing except any unknown
 * fields its extension object retained.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReferenceNearRoleMsg65")]
  public partial class CReferenceNearRoleMsg65 : global::ProtoBuf.IExtensible
  {
    public CReferenceNearRoleMsg65() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
