/*
 * Field-less protobuf-net request contract; it sends an empty body, and fields it does not know
 * are parked in extensionObject during deserialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMailListMsg254")]
  public partial class CRequestMailListMsg254 : global::ProtoBuf.IExtensible
  {
    public CRequestMailListMsg254() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
