/*
 * Defines a protobuf-net message that has no declared fields; a new instance encodes to an empty
 * buffer, and unknown fields from a decode are preserved.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCarSpriteMoveSynMsg451")]
  public partial class CCarSpriteMoveSynMsg451 : global::ProtoBuf.IExtensible
  {
    public CCarSpriteMoveSynMsg451() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
