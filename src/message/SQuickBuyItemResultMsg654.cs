/*
 * Returns a required itemId in field 1 and a repeated QuickBuyItemInfo list in field 2, plus an
 * extension store for undeclared fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SQuickBuyItemResultMsg654")]
  public partial class SQuickBuyItemResultMsg654 : global::ProtoBuf.IExtensible
  {
    public SQuickBuyItemResultMsg654() {}
    
    /// <summary>
    /// Required, so it is written even when 0.
    /// </summary>
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// Never null; protobuf-net adds each decoded entry to this list. An empty list writes no
    /// bytes, so a reader cannot tell "no entries" from "not sent".
    /// </summary>
    private readonly global::System.Collections.Generic.List<QuickBuyItemInfo> _quickBuyInfo = new global::System.Collections.Generic.List<QuickBuyItemInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"quickBuyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<QuickBuyItemInfo> quickBuyInfo
    {
      get { return _quickBuyInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
