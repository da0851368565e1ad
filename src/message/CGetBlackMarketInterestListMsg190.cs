/*
 * Declares CGetBlackMarketInterestListMsg190, a protobuf-net contract with no fields, so it
 * encodes to an empty body plus any unknown fields held by the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetBlackMarketInterestListMsg190")]
  public partial class CGetBlackMarketInterestListMsg190 : global::ProtoBuf.IExtensible
  {
    public CGetBlackMarketInterestListMsg190() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
