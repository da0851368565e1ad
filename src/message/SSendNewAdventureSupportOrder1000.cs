/*
 * Holds five required ints and one repeated AdventureSupportOfferItem list at tags 1 to 6. The
 * list sits at tag 2, between freeTimes and orderCountDownTime; protobuf-net matches fields by tag
 * number, so declaration order does not affect the encoding. Each required int is written even
 * when zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendNewAdventureSupportOrder1000")]
  public partial class SSendNewAdventureSupportOrder1000 : global::ProtoBuf.IExtensible
  {
    public SSendNewAdventureSupportOrder1000() {}
    
    private int _freeTimes;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"freeTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int freeTimes
    {
      get { return _freeTimes; }
      set { _freeTimes = value; }
    }
    /// <summary>
    /// Readonly list filled in place during decode; an empty list contributes no bytes at tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AdventureSupportOfferItem> _offerItems = new global::System.Collections.Generic.List<AdventureSupportOfferItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"offerItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AdventureSupportOfferItem> offerItems
    {
      get { return _offerItems; }
    }
  
    private int _orderCountDownTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"orderCountDownTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int orderCountDownTime
    {
      get { return _orderCountDownTime; }
      set { _orderCountDownTime = value; }
    }
    private int _orderModelId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"orderModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int orderModelId
    {
      get { return _orderModelId; }
      set { _orderModelId = value; }
    }
    /// <summary>
    /// No lower bound is enforced; a negative refreshCost encodes as a ten-byte varint.
    /// </summary>
    private int _refreshCost;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"refreshCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int refreshCost
    {
      get { return _refreshCost; }
      set { _refreshCost = value; }
    }
    /// <summary>
    /// resultCode travels in the same message as the other fields; this class does not relate its
    /// value to them.
    /// </summary>
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
