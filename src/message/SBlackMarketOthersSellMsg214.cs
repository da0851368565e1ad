/*
 * Carries two required integers around one repeated list of a nested contract type for
 * protobuf-net. The integers are always written, and the list only when it has elements.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketOthersSellMsg214")]
  public partial class SBlackMarketOthersSellMsg214 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketOthersSellMsg214() {}
    
    private int _itemModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private readonly global::System.Collections.Generic.List<BlackMarketItemInfo> _items = new global::System.Collections.Generic.List<BlackMarketItemInfo>();
    /// <summary>
    /// Filled in place on read because the property has no setter, and input with no tag 2 entries
    /// leaves it empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlackMarketItemInfo> items
    {
      get { return _items; }
    }
  
    private int _pageIndex;
    /// <summary>
    /// Varint-encoded and always sent, so an index of 0 still appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pageIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pageIndex
    {
      get { return _pageIndex; }
      set { _pageIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
