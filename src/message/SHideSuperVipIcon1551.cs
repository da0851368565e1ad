/*
 * Defines a protobuf-net message with no fields, so only its type carries meaning.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SHideSuperVipIcon1551")]
  public partial class SHideSuperVipIcon1551 : global::ProtoBuf.IExtensible
  {
    public SHideSuperVipIcon1551() {}
    
    /// <summary>
    /// Keeps any unknown fields read from the wire.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
