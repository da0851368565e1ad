/*
 * Protobuf-net request contract with no fields of its own, so an instance serializes to an empty
 * body; unknown fields read from input are kept in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestInterestListMsg239")]
  public partial class CRequestInterestListMsg239 : global::ProtoBuf.IExtensible
  {
    public CRequestInterestListMsg239() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
