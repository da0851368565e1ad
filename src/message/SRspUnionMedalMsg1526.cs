/*
 * Carries the same five members, tags and encodings as SRspMedalMsg1322: the required ints
 * historyLadderRank, ladderRank and season, a repeated int list medalBag and a repeated MedalInfo
 * list suitingMedal. The lists are created once per object and have no setters, so both the
 * serializer and callers change them in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspUnionMedalMsg1526")]
  public partial class SRspUnionMedalMsg1526 : global::ProtoBuf.IExtensible
  {
    public SRspUnionMedalMsg1526() {}
    
    /// <summary>
    /// Key byte 0x08; because the member is required, a rank of 0 still appears as 08 00.
    /// </summary>
    private int _historyLadderRank;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"historyLadderRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int historyLadderRank
    {
      get { return _historyLadderRank; }
      set { _historyLadderRank = value; }
    }
    private int _ladderRank;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ladderRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ladderRank
    {
      get { return _ladderRank; }
      set { _ladderRank = value; }
    }
    /// <summary>
    /// Unpacked, so five entries cost five key bytes plus their varints.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _medalBag = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"medalBag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> medalBag
    {
      get { return _medalBag; }
    }
  
    private int _season;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int season
    {
      get { return _season; }
      set { _season = value; }
    }
    /// <summary>
    /// When merged into an existing instance, this appends MedalInfo submessages keyed 0x2A.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MedalInfo> _suitingMedal = new global::System.Collections.Generic.List<MedalInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"suitingMedal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MedalInfo> suitingMedal
    {
      get { return _suitingMedal; }
    }
  
    /// <summary>
    /// Holds unknown-tag data, created only on a createIfMissing true request.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
