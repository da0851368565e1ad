/*
 * Declares no fields, so it serializes to zero bytes unless unknown fields were kept in
 * extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BAllMatcherAgreeMsg432")]
  public partial class BAllMatcherAgreeMsg432 : global::ProtoBuf.IExtensible
  {
    public BAllMatcherAgreeMsg432() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
