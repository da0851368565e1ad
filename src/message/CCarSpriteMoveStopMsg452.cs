/*
 * Defines a protobuf-net message without any declared fields; an encoded instance is empty unless
 * unknown fields were captured in its extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCarSpriteMoveStopMsg452")]
  public partial class CCarSpriteMoveStopMsg452 : global::ProtoBuf.IExtensible
  {
    public CCarSpriteMoveStopMsg452() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
