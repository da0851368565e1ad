/*
 * Empty protobuf-net request contract; it serializes to zero bytes, and any unknown fields met
 * while reading are held in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestSeizeFlagPointMsg2789")]
  public partial class CRequestSeizeFlagPointMsg2789 : global::ProtoBuf.IExtensible
  {
    public CRequestSeizeFlagPointMsg2789() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
