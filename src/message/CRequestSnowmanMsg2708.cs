/*
 * Field-less protobuf-net request contract; it sends an empty body and stores unrecognised
 * incoming fields in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestSnowmanMsg2708")]
  public partial class CRequestSnowmanMsg2708 : global::ProtoBuf.IExtensible
  {
    public CRequestSnowmanMsg2708() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
