/*
 * Bundles an optional InvadeBossInfo, a required int currTime, a required long endTime, an
 * optional InvadeRankInfo for the owner and two repeated InvadeRankInfo lists into one
 * protobuf-net message. Both nested objects start null and stay null unless their fields arrive.
 * Both lists start empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnterBossFightMsg1434")]
  public partial class SEnterBossFightMsg1434 : global::ProtoBuf.IExtensible
  {
    public SEnterBossFightMsg1434() {}
    
    private InvadeBossInfo _bossInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public InvadeBossInfo bossInfo
    {
      get { return _bossInfo; }
      set { _bossInfo = value; }
    }
    /// <summary>
    /// Written on every serialisation because it is required, even at zero.
    /// </summary>
    private int _currTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    private long _endTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Null when field 4 is absent. It uses the same InvadeRankInfo type as the entries of both
    /// lists below.
    /// </summary>
    private InvadeRankInfo _ownerInfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ownerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public InvadeRankInfo ownerInfo
    {
      get { return _ownerInfo; }
      set { _ownerInfo = value; }
    }
    /// <summary>
    /// Read-only and never null. protobuf-net appends each decoded field 5 record here, so merging
    /// into an existing instance adds to the entries already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InvadeRankInfo> _playerRank = new global::System.Collections.Generic.List<InvadeRankInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"playerRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvadeRankInfo> playerRank
    {
      get { return _playerRank; }
    }
  
    /// <summary>
    /// Field 6 holds the second InvadeRankInfo list; an empty list produces no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InvadeRankInfo> _unionRank = new global::System.Collections.Generic.List<InvadeRankInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"unionRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InvadeRankInfo> unionRank
    {
      get { return _unionRank; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
