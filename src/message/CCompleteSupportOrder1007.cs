/*
 * Defines a protobuf-net message with no fields. With no extension data it serializes to zero
 * bytes, so the message type itself is all that gets conveyed.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCompleteSupportOrder1007")]
  public partial class CCompleteSupportOrder1007 : global::ProtoBuf.IExtensible
  {
    public CCompleteSupportOrder1007() {}
    
    /// <summary>
    /// This stays null until GetExtensionObject is called with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
