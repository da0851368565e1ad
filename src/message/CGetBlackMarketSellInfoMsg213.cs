/*
 * Declares CGetBlackMarketSellInfoMsg213 as a protobuf-net contract with no fields; its encoding
 * holds only the unknown fields, if any, kept by the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetBlackMarketSellInfoMsg213")]
  public partial class CGetBlackMarketSellInfoMsg213 : global::ProtoBuf.IExtensible
  {
    public CGetBlackMarketSellInfoMsg213() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
