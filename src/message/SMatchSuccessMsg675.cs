/*
 * Defines a protobuf-net message with no fields, so its encoded body is empty except for any
 * unknown fields kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMatchSuccessMsg675")]
  public partial class SMatchSuccessMsg675 : global::ProtoBuf.IExtensible
  {
    public SMatchSuccessMsg675() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
