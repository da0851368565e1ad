/*
 * Declares CGetMyPos685, a protobuf-net contract with no fields, so its encoded body is empty
 * apart from any retained unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetMyPos685")]
  public partial class CGetMyPos685 : global::ProtoBuf.IExtensible
  {
    public CGetMyPos685() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
