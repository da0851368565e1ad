/*
 * Declares no fields, so protobuf-net writes an empty body. Any unknown fields read with it are
 * held in the lazily created extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CQuitInstanceMsg424")]
  public partial class CQuitInstanceMsg424 : global::ProtoBuf.IExtensible
  {
    public CQuitInstanceMsg424() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
