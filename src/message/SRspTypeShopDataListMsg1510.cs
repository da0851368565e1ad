/*
 * Holds a repeated ShopItemData list item under tag 1, a required int type under tag 2 and a
 * repeated int list typeList under tag 3. The two lists are independent collections created with
 * the object, and the serializer appends to them instead of replacing them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspTypeShopDataListMsg1510")]
  public partial class SRspTypeShopDataListMsg1510 : global::ProtoBuf.IExtensible
  {
    public SRspTypeShopDataListMsg1510() {}
    
    /// <summary>
    /// Submessages keyed 0x0A, one per entry, in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ShopItemData> _item = new global::System.Collections.Generic.List<ShopItemData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ShopItemData> item
    {
      get { return _item; }
    }
  
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Unpacked ints keyed 0x18, so {1, 2} encodes as 18 01 18 02.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _typeList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"typeList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> typeList
    {
      get { return _typeList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
