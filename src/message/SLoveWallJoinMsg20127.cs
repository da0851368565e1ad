/*
 * Defines a protobuf-net message with no fields, so its encoded body is empty. Only unknown fields
 * kept through the extension object can travel with it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLoveWallJoinMsg20127")]
  public partial class SLoveWallJoinMsg20127 : global::ProtoBuf.IExtensible
  {
    public SLoveWallJoinMsg20127() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
