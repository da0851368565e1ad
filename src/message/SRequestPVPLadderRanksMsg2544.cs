/*
 * Returns a required groupRankType integer and two repeated lists, DragonRolePeakFightInfo entries
 * under tag 2 and PVPRankInfo entries under tag 3, for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRequestPVPLadderRanksMsg2544")]
  public partial class SRequestPVPLadderRanksMsg2544 : global::ProtoBuf.IExtensible
  {
    public SRequestPVPLadderRanksMsg2544() {}
    
    /// <summary>
    /// Required, so tag 1 is written even when the value is 0.
    /// </summary>
    private int _groupRankType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"groupRankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int groupRankType
    {
      get { return _groupRankType; }
      set { _groupRankType = value; }
    }
    /// <summary>
    /// Both lists are readonly and getter-only, so protobuf-net fills them in place; each element
    /// becomes a separate length-prefixed sub-message, and either list may come back empty when the
    /// sender added nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragonRolePeakFightInfo> _highRolePeakFightInfos = new global::System.Collections.Generic.List<DragonRolePeakFightInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"highRolePeakFightInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonRolePeakFightInfo> highRolePeakFightInfos
    {
      get { return _highRolePeakFightInfos; }
    }
  
    private readonly global::System.Collections.Generic.List<PVPRankInfo> _pvpRank = new global::System.Collections.Generic.List<PVPRankInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"pvpRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PVPRankInfo> pvpRank
    {
      get { return _pvpRank; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
