/*
 * Has no declared fields, so an instance encodes to an empty byte sequence. Receiving it is the
 * whole message, and unknown tags are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInterestUpLevelMsg243")]
  public partial class SInterestUpLevelMsg243 : global::ProtoBuf.IExtensible
  {
    public SInterestUpLevelMsg243() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
