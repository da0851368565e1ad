/*
 * Describes a protobuf-net message of ten fields, most of them optional nested messages or
 * repeated lists. Only freeFreshTime and hammerItemId are marked required. Readers therefore see
 * null for any absent ItemInfo or SmashEggRewardInfo, an empty string for an absent bigreward, and
 * empty lists for an absent eggStaticInfo or pointRewardList.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEmashEggStaticInfoMsg20015")]
  public partial class SEmashEggStaticInfoMsg20015 : global::ProtoBuf.IExtensible
  {
    public SEmashEggStaticInfoMsg20015() {}
    
    /// <summary>
    /// Defaults to null and is written only when set, as key byte 10 plus the length-prefixed
    /// ItemInfo bytes.
    /// </summary>
    private ItemInfo _betterConsume = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"betterConsume", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemInfo betterConsume
    {
      get { return _betterConsume; }
      set { _betterConsume = value; }
    }
    private SmashEggRewardInfo _betterEggReward = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"betterEggReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SmashEggRewardInfo betterEggReward
    {
      get { return _betterEggReward; }
      set { _betterEggReward = value; }
    }
    /// <summary>
    /// The empty initial value matches its DefaultValue(""), so protobuf-net omits the field while
    /// it is empty. A null value is also not written.
    /// </summary>
    private string _bigreward = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bigreward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bigreward
    {
      get { return _bigreward; }
      set { _bigreward = value; }
    }
    /// <summary>
    /// Repeated at tag 4 with a getter only. Items are appended on read, and entries keep the order
    /// they were written in.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EggStaticInfo> _eggStaticInfo = new global::System.Collections.Generic.List<EggStaticInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"eggStaticInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EggStaticInfo> eggStaticInfo
    {
      get { return _eggStaticInfo; }
    }
  
    /// <summary>
    /// Required int, so a value of 0 is still sent, with key byte 40.
    /// </summary>
    private int _freeFreshTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"freeFreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int freeFreshTime
    {
      get { return _freeFreshTime; }
      set { _freeFreshTime = value; }
    }
    private int _hammerItemId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"hammerItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hammerItemId
    {
      get { return _hammerItemId; }
      set { _hammerItemId = value; }
    }
    private SmashEggRewardInfo _normalEggReward = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"normalEggReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SmashEggRewardInfo normalEggReward
    {
      get { return _normalEggReward; }
      set { _normalEggReward = value; }
    }
    /// <summary>
    /// LuckDrawBoxData entries at tag 8 use key byte 66 and are appended on read, like
    /// eggStaticInfo.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LuckDrawBoxData> _pointRewardList = new global::System.Collections.Generic.List<LuckDrawBoxData>();
    [global::ProtoBuf.ProtoMember(8, Name=@"pointRewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LuckDrawBoxData> pointRewardList
    {
      get { return _pointRewardList; }
    }
  
    /// <summary>
    /// Despite the name, this is a single ItemInfo, not a list, and it defaults to null like the
    /// other ItemInfo fields.
    /// </summary>
    private ItemInfo _smashAllEggConsumeList = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"smashAllEggConsumeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemInfo smashAllEggConsumeList
    {
      get { return _smashAllEggConsumeList; }
      set { _smashAllEggConsumeList = value; }
    }
    /// <summary>
    /// Tag 10 needs key byte 82: 10 shifted left three, plus 2. That is still one byte, because 82
    /// is below 128.
    /// </summary>
    private ItemInfo _updateConsumeList = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"updateConsumeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemInfo updateConsumeList
    {
      get { return _updateConsumeList; }
      set { _updateConsumeList = value; }
    }
    /// <summary>
    /// Holds any tags the stream carries beyond these ten, so they round-trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
