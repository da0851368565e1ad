/*
 * Carries one repeated field of a nested contract type for protobuf-net, and preserves any extra
 * tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketMySellsMsg215")]
  public partial class SBlackMarketMySellsMsg215 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketMySellsMsg215() {}
    
    /// <summary>
    /// Elements are written in list order, each as its own length-prefixed tag 1 entry, so a list
    /// of two items yields two entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BlackMarketItemInfo> _items = new global::System.Collections.Generic.List<BlackMarketItemInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlackMarketItemInfo> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
