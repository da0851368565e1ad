/*
 * Holds one required int, itemId, as protobuf field 1, and keeps unknown fields in the extension
 * object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CQuickBuyItemMsg653")]
  public partial class CQuickBuyItemMsg653 : global::ProtoBuf.IExtensible
  {
    public CQuickBuyItemMsg653() {}
    
    private int _itemId;
    /// <summary>
    /// IsRequired is true, so itemId is written even when it is 0. Under TwosComplement a negative
    /// id takes 10 bytes.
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
