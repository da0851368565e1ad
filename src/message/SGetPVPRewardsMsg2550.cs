/*
 * Combines two optional sub-messages with a required boolean and a required integer; protobuf-net
 * leaves either sub-message null when its tag is absent, so readers must check for null before
 * using it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetPVPRewardsMsg2550")]
  public partial class SGetPVPRewardsMsg2550 : global::ProtoBuf.IExtensible
  {
    public SGetPVPRewardsMsg2550() {}
    
    /// <summary>
    /// The property shares its type's name, PeakFightShowTips, so inside this class that name can
    /// mean either the property or the type.
    /// </summary>
    private PeakFightShowTips _PeakFightShowTips = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PeakFightShowTips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PeakFightShowTips PeakFightShowTips
    {
      get { return _PeakFightShowTips; }
      set { _PeakFightShowTips = value; }
    }
    /// <summary>
    /// Null by default; assigning it makes tag 2 get written as a length-prefixed sub-message.
    /// </summary>
    private pvpRewardsInfo _pvpRewardsInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pvpRewardsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public pvpRewardsInfo pvpRewardsInfo
    {
      get { return _pvpRewardsInfo; }
      set { _pvpRewardsInfo = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Written as a varint even when 0.
    /// </summary>
    private int _rewardType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardType
    {
      get { return _rewardType; }
      set { _rewardType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
