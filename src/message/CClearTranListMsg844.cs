/*
 * Defines a protobuf-net message lacking declared fields; its encoded form is empty unless the
 * extension store captured unrecognised data during a decode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CClearTranListMsg844")]
  public partial class CClearTranListMsg844 : global::ProtoBuf.IExtensible
  {
    public CClearTranListMsg844() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
