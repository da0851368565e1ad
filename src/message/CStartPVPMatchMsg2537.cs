/*
 * Field-less protobuf-net contract. Sending it writes an empty body, and only unknown fields
 * retained in extensionObject would add any bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartPVPMatchMsg2537")]
  public partial class CStartPVPMatchMsg2537 : global::ProtoBuf.IExtensible
  {
    public CStartPVPMatchMsg2537() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
