/*
 * Defines a protobuf-net message that declares no members, so serializing a new instance writes
 * nothing; only stored unknown fields would add bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCancelMatchMsg416")]
  public partial class CCancelMatchMsg416 : global::ProtoBuf.IExtensible
  {
    public CCancelMatchMsg416() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
