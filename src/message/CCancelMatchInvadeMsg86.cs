/*
 * Defines a protobuf-net message with no fields of its own; its payload is empty unless the
 * extension store kept unrecognised fields during a decode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCancelMatchInvadeMsg86")]
  public partial class CCancelMatchInvadeMsg86 : global::ProtoBuf.IExtensible
  {
    public CCancelMatchInvadeMsg86() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
