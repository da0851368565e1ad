/*
 * Protobuf-net contract declaring no members, so a fresh instance serializes to an empty body, and
 * only extension data kept from a prior read adds bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestChapterListMsg787")]
  public partial class CRequestChapterListMsg787 : global::ProtoBuf.IExtensible
  {
    public CRequestChapterListMsg787() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
