/*
 * Declares CGetCanSeeFashionIdsMsg1394 as a field-less protobuf-net contract; only unknown fields
 * that its extension object kept from an earlier decode are ever written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetCanSeeFashionIdsMsg1394")]
  public partial class CGetCanSeeFashionIdsMsg1394 : global::ProtoBuf.IExtensible
  {
    public CGetCanSeeFashionIdsMsg1394() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
