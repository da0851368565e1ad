/*
 * Has no data fields, so an encoded instance is empty unless the extension store holds unknown
 * fields picked up during decoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SExploreEndMsg687")]
  public partial class SExploreEndMsg687 : global::ProtoBuf.IExtensible
  {
    public SExploreEndMsg687() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
