/*
 * Reward info response for protobuf-net: two required bools, two required ints, a required long
 * and a repeated list of take-state entries. Every scalar is written on each encode, zeros and
 * false included, so the sender always emits tags 1 through 5.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReturnRewardInfoMsg20041")]
  public partial class SReturnRewardInfoMsg20041 : global::ProtoBuf.IExtensible
  {
    public SReturnRewardInfoMsg20041() {}
    
    private bool _canBuy;
    /// <summary>
    /// A bool under Default is a varint of 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"canBuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool canBuy
    {
      get { return _canBuy; }
      set { _canBuy = value; }
    }
    private int _currDay;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currDay
    {
      get { return _currDay; }
      set { _currDay = value; }
    }
    private long _endTime;
    /// <summary>
    /// 64-bit, unlike currDay and rechargeId, so its varint can exceed the int range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private bool _isBind;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isBind", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isBind
    {
      get { return _isBind; }
      set { _isBind = value; }
    }
    private int _rechargeId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rechargeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rechargeId
    {
      get { return _rechargeId; }
      set { _rechargeId = value; }
    }
    /// <summary>
    /// Never null; an empty list writes nothing for tag 6.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InstanceWelfTakeState> _rewardInfo = new global::System.Collections.Generic.List<InstanceWelfTakeState>();
    [global::ProtoBuf.ProtoMember(6, Name=@"rewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InstanceWelfTakeState> rewardInfo
    {
      get { return _rewardInfo; }
    }
  
    /// <summary>
    /// Undeclared tags read on decode are stored here and re-emitted on encode.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
