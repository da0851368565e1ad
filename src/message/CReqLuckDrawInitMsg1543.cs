/*
 * Protobuf-net contract that declares no fields, so an instance serializes to zero bytes apart
 * from any unknown fields kept in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqLuckDrawInitMsg1543")]
  public partial class CReqLuckDrawInitMsg1543 : global::ProtoBuf.IExtensible
  {
    public CReqLuckDrawInitMsg1543() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
