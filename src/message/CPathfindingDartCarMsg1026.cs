/*
 * Has no fields, so protobuf-net writes an empty body for it. Unrecognized incoming fields are
 * kept in the extension object, which is created on demand.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPathfindingDartCarMsg1026")]
  public partial class CPathfindingDartCarMsg1026 : global::ProtoBuf.IExtensible
  {
    public CPathfindingDartCarMsg1026() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
