/*
 * Describes one reward entry as a protobuf-net message, with an optional nested ItemInfo, three
 * optional strings and three required ints under tags 1 to 7. Optional members are skipped when
 * costItem is null or a string equals "". After decoding, an absent costItem stays null and absent
 * strings stay "". The ints, rewardState included, are always written, so a value of 0 is sent
 * explicitly.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlutusCatRewardItem")]
  public partial class PlutusCatRewardItem : global::ProtoBuf.IExtensible
  {
    public PlutusCatRewardItem() {}
    
    /// <summary>
    /// Callers must null-check this after decoding, because a missing tag 1 leaves it null; a
    /// present value is a length-prefixed ItemInfo under the key 0x0A.
    /// </summary>
    private ItemInfo _costItem = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"costItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemInfo costItem
    {
      get { return _costItem; }
      set { _costItem = value; }
    }
    private string _currRechargeJade = "";
    /// <summary>
    /// Kept as text; no numeric conversion happens in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"currRechargeJade", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string currRechargeJade
    {
      get { return _currRechargeJade; }
      set { _currRechargeJade = value; }
    }
    private string _needLimit = "";
    /// <summary>
    /// As far as this class is concerned the value is free text; it is left out when it equals "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"needLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string needLimit
    {
      get { return _needLimit; }
      set { _needLimit = value; }
    }
    private int _needVipLevel;
    /// <summary>
    /// Encoded with the key 0x20 ((4&lt;&lt;3)|0); the member is required, so 0 is still written as
    /// 0x20 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"needVipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int needVipLevel
    {
      get { return _needVipLevel; }
      set { _needVipLevel = value; }
    }
    private string _rewardDes = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rewardDes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rewardDes
    {
      get { return _rewardDes; }
      set { _rewardDes = value; }
    }
    private int _rewardId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    private int _rewardState;
    /// <summary>
    /// A raw int with no enum or range check; its meaning is not defined in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
