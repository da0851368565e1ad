/*
 * Protobuf-net request contract with one int, itemBuyType, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMallTitleListMsg692")]
  public partial class CRequestMallTitleListMsg692 : global::ProtoBuf.IExtensible
  {
    public CRequestMallTitleListMsg692() {}
    
    private int _itemBuyType;
    /// <summary>
    /// Because the field is required, a value of 0 is still written. TwosComplement means varint
    /// encoding, so 300, for example, takes two bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemBuyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemBuyType
    {
      get { return _itemBuyType; }
      set { _itemBuyType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
