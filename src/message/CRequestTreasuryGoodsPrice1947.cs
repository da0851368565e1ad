/*
 * Protobuf-net request contract with one int, itemId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestTreasuryGoodsPrice1947")]
  public partial class CRequestTreasuryGoodsPrice1947 : global::ProtoBuf.IExtensible
  {
    public CRequestTreasuryGoodsPrice1947() {}
    
    private int _itemId;
    /// <summary>
    /// Required, so itemId is written even at 0. It uses varint encoding, where 0 to 127 take one
    /// byte and a negative id takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
