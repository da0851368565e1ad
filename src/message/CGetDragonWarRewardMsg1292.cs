/*
 * Declares no data members, so it serializes to no bytes unless unknown fields were kept from an
 * earlier read. The type sent is the only information it carries.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetDragonWarRewardMsg1292")]
  public partial class CGetDragonWarRewardMsg1292 : global::ProtoBuf.IExtensible {
    public CGetDragonWarRewardMsg1292() {}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
