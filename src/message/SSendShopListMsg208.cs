/*
 * Carries a repeated list of ShopItemData at tag 1, named item; protobuf-net reads each element as
 * a nested message and appends it to the list.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendShopListMsg208")]
  public partial class SSendShopListMsg208 : global::ProtoBuf.IExtensible
  {
    public SSendShopListMsg208() {}
    
    /// <summary>
    /// Readonly, so the property exposes one list for the object's whole lifetime and never returns
    /// null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ShopItemData> _item = new global::System.Collections.Generic.List<ShopItemData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ShopItemData> item
    {
      get { return _item; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
