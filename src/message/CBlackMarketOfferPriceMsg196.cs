/*
 * Field-less contract that serializes to zero bytes; extensionObject is the only state and keeps
 * unknown fields so they are written back out.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBlackMarketOfferPriceMsg196")]
  public partial class CBlackMarketOfferPriceMsg196 : global::ProtoBuf.IExtensible
  {
    public CBlackMarketOfferPriceMsg196() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
