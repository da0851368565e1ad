/*
 * Protobuf-net contract carrying one required integer, goodsId, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqSellLimitPriceMsg1624")]
  public partial class CReqSellLimitPriceMsg1624 : global::ProtoBuf.IExtensible
  {
    public CReqSellLimitPriceMsg1624() {}
    
    private int _goodsId;
    /// <summary>
    /// Because it is required, goodsId is always written; for example, 300 encodes as a one-byte
    /// key followed by two varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
