/*
 * Declares CGetConsignerListMsg455, a protobuf-net contract without fields, so its encoded form is
 * empty apart from any unknown fields kept for round-tripping.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetConsignerListMsg455")]
  public partial class CGetConsignerListMsg455 : global::ProtoBuf.IExtensible
  {
    public CGetConsignerListMsg455() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
