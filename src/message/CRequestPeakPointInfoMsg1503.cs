/*
 * Protobuf-net request contract with no members to serialize, so its body is empty;
 * extensionObject captures unknown fields read from input.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestPeakPointInfoMsg1503")]
  public partial class CRequestPeakPointInfoMsg1503 : global::ProtoBuf.IExtensible
  {
    public CRequestPeakPointInfoMsg1503() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
