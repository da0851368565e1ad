/*
 * Union dragon war response for protobuf-net holding two optional nested info messages, a repeated
 * reward list, and five required ints for states, a sign id and a sign end time. Required ints are
 * always emitted. auctionInfo and openInfo are emitted only when set and remain null after
 * decoding if their tags are missing, so either one, both or neither can arrive. The reward list
 * is never null and accumulates on decode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseUnionDragonWarMsg1578")]
  public partial class SResponseUnionDragonWarMsg1578 : global::ProtoBuf.IExtensible
  {
    public SResponseUnionDragonWarMsg1578() {}
    
    /// <summary>
    /// Null-check before use: a missing tag 1 leaves this null.
    /// </summary>
    private UnionDragonWarAuctionInfo _auctionInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"auctionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionDragonWarAuctionInfo auctionInfo
    {
      get { return _auctionInfo; }
      set { _auctionInfo = value; }
    }
    private int _battleState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleState
    {
      get { return _battleState; }
      set { _battleState = value; }
    }
    private int _currState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }
    private int _dragonBattleState;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"dragonBattleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dragonBattleState
    {
      get { return _dragonBattleState; }
      set { _dragonBattleState = value; }
    }
    private UnionDragonWarOpenInfo _openInfo = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"openInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionDragonWarOpenInfo openInfo
    {
      get { return _openInfo; }
      set { _openInfo = value; }
    }
    /// <summary>
    /// Each ItemInfo is written as its own length-prefixed tag-6 record, in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _rewardItems = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"rewardItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> rewardItems
    {
      get { return _rewardItems; }
    }
  
    private int _signDragonId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"signDragonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int signDragonId
    {
      get { return _signDragonId; }
      set { _signDragonId = value; }
    }
    private int _signEndTime;
    /// <summary>
    /// Stored as a 32-bit int, so the time value must fit that range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"signEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int signEndTime
    {
      get { return _signEndTime; }
      set { _signEndTime = value; }
    }
    /// <summary>
    /// Receives tags not declared above and writes them back out on re-encode.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
