/*
 * An empty protobuf-net contract whose encoded form is zero bytes. The extension object exists
 * only to round-trip fields that the contract does not declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDoDraw1272")]
  public partial class CDoDraw1272 : global::ProtoBuf.IExtensible
  {
    public CDoDraw1272() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
