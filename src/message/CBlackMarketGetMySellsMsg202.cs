/*
 * Empty protobuf-net contract: nothing is written for it, and GetExtensionObject creates the
 * unknown-field store only on demand.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBlackMarketGetMySellsMsg202")]
  public partial class CBlackMarketGetMySellsMsg202 : global::ProtoBuf.IExtensible
  {
    public CBlackMarketGetMySellsMsg202() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
