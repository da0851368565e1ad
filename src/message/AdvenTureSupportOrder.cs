/*
 * Describes an order as a protobuf-net message. It has required integers for the timers, order
 * model, order state, owner id and reqHelpNum, an optional owner name, and two repeated lists of
 * nested messages: AdventureSupportOfferItem for offerItems and ItemInfo for randomAward. Required
 * integers are always written. Lists are written as one field occurrence per element and filled by
 * appending on read. Unknown fields survive in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdvenTureSupportOrder")]
  public partial class AdvenTureSupportOrder : global::ProtoBuf.IExtensible
  {
    public AdvenTureSupportOrder() {}
    
    /// <summary>
    /// countDownTime and orderCountDownTime are separate fields 1 and 3, and no unit or relation
    /// between them is enforced here. Both are written even when 0.
    /// </summary>
    private int _countDownTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"countDownTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countDownTime
    {
      get { return _countDownTime; }
      set { _countDownTime = value; }
    }
    /// <summary>
    /// Field 2 repeats once per offer, and decoded items are appended in wire order. A reused
    /// instance therefore keeps its earlier items unless the list is cleared first.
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
    /// orderState accepts any int, including negatives, each of which costs ten bytes under
    /// TwosComplement.
    /// </summary>
    private int _orderState;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"orderState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int orderState
    {
      get { return _orderState; }
      set { _orderState = value; }
    }
    private int _ownerId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"ownerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerId
    {
      get { return _ownerId; }
      set { _ownerId = value; }
    }
    private string _ownerName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ownerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ownerName
    {
      get { return _ownerName; }
      set { _ownerName = value; }
    }
    /// <summary>
    /// Each ItemInfo entry is written as its own length-delimited field 8, and an empty list adds
    /// nothing to the message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _randomAward = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(8, Name=@"randomAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> randomAward
    {
      get { return _randomAward; }
    }
  
    private int _reqHelpNum;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"reqHelpNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reqHelpNum
    {
      get { return _reqHelpNum; }
      set { _reqHelpNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
