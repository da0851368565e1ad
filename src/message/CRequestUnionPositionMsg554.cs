/*
 * Protobuf-net request contract with no fields of its own, giving an empty body; extensionObject
 * captures unknown fields read from input.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionPositionMsg554")]
  public partial class CRequestUnionPositionMsg554 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionPositionMsg554() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
