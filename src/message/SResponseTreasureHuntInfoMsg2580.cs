/*
 * Treasure-hunt state response for protobuf-net that mixes required ints, two repeated lists, two
 * optional nested cost messages and an optional image string. Required ints are always written.
 * The lists are appended to on decode through their getters. The cost messages stay null unless
 * their tags arrive, and titleImage decodes to empty when tag 9 is absent. Unknown tags are
 * retained in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseTreasureHuntInfoMsg2580")]
  public partial class SResponseTreasureHuntInfoMsg2580 : global::ProtoBuf.IExtensible
  {
    public SResponseTreasureHuntInfoMsg2580() {}
    
    private int _endTime;
    /// <summary>
    /// Typed as a 32-bit int, so any time value sent here must fit in that range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _isFirstOpen;
    /// <summary>
    /// Typed as int rather than bool, so values other than 0 and 1 decode without error.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isFirstOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isFirstOpen
    {
      get { return _isFirstOpen; }
      set { _isFirstOpen = value; }
    }
    /// <summary>
    /// Never null; repeated decodes into one instance accumulate entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TreasureHuntLogInfo> _logInfo = new global::System.Collections.Generic.List<TreasureHuntLogInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"logInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TreasureHuntLogInfo> logInfo
    {
      get { return _logInfo; }
    }
  
    /// <summary>
    /// Null unless tag 4 arrives, so callers must null-check before reading the cost; onePlayCost
    /// under tag 6 follows the same rule.
    /// </summary>
    private ItemInfo _morePlayCost = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"morePlayCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemInfo morePlayCost
    {
      get { return _morePlayCost; }
      set { _morePlayCost = value; }
    }
    private int _morePlayNum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"morePlayNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int morePlayNum
    {
      get { return _morePlayNum; }
      set { _morePlayNum = value; }
    }
    private ItemInfo _onePlayCost = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"onePlayCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemInfo onePlayCost
    {
      get { return _onePlayCost; }
      set { _onePlayCost = value; }
    }
    private int _onePlayTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"onePlayTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int onePlayTime
    {
      get { return _onePlayTime; }
      set { _onePlayTime = value; }
    }
    /// <summary>
    /// Each entry is written as its own tag-8 record in list order and read back in the order
    /// received.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TreasureHuntItemPosInfo> _rewardItemInfo = new global::System.Collections.Generic.List<TreasureHuntItemPosInfo>();
    [global::ProtoBuf.ProtoMember(8, Name=@"rewardItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TreasureHuntItemPosInfo> rewardItemInfo
    {
      get { return _rewardItemInfo; }
    }
  
    private string _titleImage = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"titleImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string titleImage
    {
      get { return _titleImage; }
      set { _titleImage = value; }
    }
    /// <summary>
    /// Keeps fields that match no tag here, so re-encoding does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
