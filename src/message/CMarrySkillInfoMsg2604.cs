/*
 * A protobuf-net contract without declared fields. An instance sends no bytes of its own, and
 * unknown fields from a read are stored in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMarrySkillInfoMsg2604")]
  public partial class CMarrySkillInfoMsg2604 : global::ProtoBuf.IExtensible
  {
    public CMarrySkillInfoMsg2604() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
