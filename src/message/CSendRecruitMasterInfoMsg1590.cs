/*
 * Protobuf-net contract with no declared fields. An instance serializes to zero bytes unless
 * unknown fields read earlier are held in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSendRecruitMasterInfoMsg1590")]
  public partial class CSendRecruitMasterInfoMsg1590 : global::ProtoBuf.IExtensible
  {
    public CSendRecruitMasterInfoMsg1590() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
