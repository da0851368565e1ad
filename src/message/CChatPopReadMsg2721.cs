/*
 * Defines a protobuf-net message without declared fields; an instance encodes to nothing unless
 * its extension store kept unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChatPopReadMsg2721")]
  public partial class CChatPopReadMsg2721 : global::ProtoBuf.IExtensible
  {
    public CChatPopReadMsg2721() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
