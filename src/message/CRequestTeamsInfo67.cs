/*
 * Protobuf-net request contract without fields, serializing to zero bytes; unknown input fields
 * are parked in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestTeamsInfo67")]
  public partial class CRequestTeamsInfo67 : global::ProtoBuf.IExtensible
  {
    public CRequestTeamsInfo67() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
