/*
 * A protobuf-net contract returning an optional nested ShopItemData (field 1) together with a
 * required shopType integer (field 2).
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SShopItemBuyResultMsg210")]
  public partial class SShopItemBuyResultMsg210 : global::ProtoBuf.IExtensible
  {
    public SShopItemBuyResultMsg210() {}
    
    /// <summary>
    /// Starts null and is written only when set; a message without field 1 leaves item null, so
    /// readers must check before use.
    /// </summary>
    private ShopItemData _item = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ShopItemData item
    {
      get { return _item; }
      set { _item = value; }
    }
    /// <summary>
    /// Required, so shopType is written even when 0.
    /// </summary>
    private int _shopType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int shopType
    {
      get { return _shopType; }
      set { _shopType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
