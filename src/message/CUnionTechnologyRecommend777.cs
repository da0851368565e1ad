/*
 * No data members are declared, so a new instance serializes to an empty payload; unknown fields
 * met while reading go to the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionTechnologyRecommend777")]
  public partial class CUnionTechnologyRecommend777 : global::ProtoBuf.IExtensible
  {
    public CUnionTechnologyRecommend777() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
