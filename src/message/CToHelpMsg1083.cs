/*
 * Carries nothing but the extension store; when that store is empty, serialization produces zero
 * bytes, and reading any fields just fills it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CToHelpMsg1083")]
  public partial class CToHelpMsg1083 : global::ProtoBuf.IExtensible
  {
    public CToHelpMsg1083() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
