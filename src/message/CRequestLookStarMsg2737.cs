/*
 * Protobuf-net request contract that declares no fields, so it serializes to zero bytes; any
 * unrecognised fields met while reading are held in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestLookStarMsg2737")]
  public partial class CRequestLookStarMsg2737 : global::ProtoBuf.IExtensible
  {
    public CRequestLookStarMsg2737() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
