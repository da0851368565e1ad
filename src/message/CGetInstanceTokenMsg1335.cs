/*
 * Declares CGetInstanceTokenMsg1335 as an empty protobuf-net contract, so it encodes to nothing
 * beyond any unknown fields held in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetInstanceTokenMsg1335")]
  public partial class CGetInstanceTokenMsg1335 : global::ProtoBuf.IExtensible
  {
    public CGetInstanceTokenMsg1335() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
