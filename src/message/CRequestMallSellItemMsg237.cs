/*
 * Protobuf-net request contract carrying a single int, itemId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMallSellItemMsg237")]
  public partial class CRequestMallSellItemMsg237 : global::ProtoBuf.IExtensible
  {
    public CRequestMallSellItemMsg237() {}
    
    private int _itemId;
    /// <summary>
    /// Required, so field 1 is written on every serialization, even when itemId is 0. It is
    /// varint-encoded, which makes a negative id cost ten bytes.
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
