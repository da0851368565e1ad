/*
 * Carries luck-car state as a protobuf-net message. It has a 64-bit id and nextStateTime, the
 * integers jackpotAddNum, state and totalReward, and two repeated lists of LuckCarRewardMsgInfo.
 * Every scalar is required and is written on each serialization. The two lists share an element
 * type but are distinct fields 4 and 5, so entries never cross between them on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllLuckCarInfoToCInfo")]
  public partial class AllLuckCarInfoToCInfo : global::ProtoBuf.IExtensible
  {
    public AllLuckCarInfoToCInfo() {}
    
    /// <summary>
    /// A long with TwosComplement maps to protobuf int64, so values beyond the 32-bit range
    /// round-trip intact.
    /// </summary>
    private long _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _jackpotAddNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"jackpotAddNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jackpotAddNum
    {
      get { return _jackpotAddNum; }
      set { _jackpotAddNum = value; }
    }
    /// <summary>
    /// No unit is fixed for nextStateTime here. It is written even when 0, so a reader cannot tell
    /// 0 from a time that was never set.
    /// </summary>
    private long _nextStateTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nextStateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long nextStateTime
    {
      get { return _nextStateTime; }
      set { _nextStateTime = value; }
    }
    private readonly global::System.Collections.Generic.List<LuckCarRewardMsgInfo> _pastRewardInfos = new global::System.Collections.Generic.List<LuckCarRewardMsgInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"pastRewardInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LuckCarRewardMsgInfo> pastRewardInfos
    {
      get { return _pastRewardInfos; }
    }
  
    /// <summary>
    /// Entries are appended on read in wire order. Clear both lists before deserializing into a
    /// reused instance, or earlier entries remain.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LuckCarRewardMsgInfo> _rewardInfos = new global::System.Collections.Generic.List<LuckCarRewardMsgInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"rewardInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LuckCarRewardMsgInfo> rewardInfos
    {
      get { return _rewardInfos; }
    }
  
    private int _state;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _totalReward;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"totalReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalReward
    {
      get { return _totalReward; }
      set { _totalReward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
