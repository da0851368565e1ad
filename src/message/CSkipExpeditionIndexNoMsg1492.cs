/*
 * Protobuf-net contract without fields, so it encodes to an empty body. extensionObject only keeps
 * unknown fields so that they survive a decode and re-encode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSkipExpeditionIndexNoMsg1492")]
  public partial class CSkipExpeditionIndexNoMsg1492 : global::ProtoBuf.IExtensible
  {
    public CSkipExpeditionIndexNoMsg1492() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
