/*
 * No fields are declared, so protobuf-net writes nothing for a new instance beyond any unknown
 * fields kept in the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTheDartEndMsg1030")]
  public partial class CTheDartEndMsg1030 : global::ProtoBuf.IExtensible
  {
    public CTheDartEndMsg1030() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
