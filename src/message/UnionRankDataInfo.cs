/*
 * Describes one union's entry in a ranking: its nested head info, its names, and four required
 * ints. The rank and the value it was ranked by are separate fields, so nothing here keeps them
 * consistent.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionRankDataInfo")]
  public partial class UnionRankDataInfo : global::ProtoBuf.IExtensible
  {
    public UnionRankDataInfo() {}
    
    /// <summary>
    /// Null means no head info. Tag 1 is then not written, and a reader gets null back.
    /// </summary>
    private UnionHeadInfo _headInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"headInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionHeadInfo headInfo
    {
      get { return _headInfo; }
      set { _headInfo = value; }
    }
    /// <summary>
    /// This string is skipped on the wire while it is "". A reader cannot tell an empty name from
    /// an unsent one.
    /// </summary>
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// The number the ranking was computed from, kept apart from rank. For example, rankPara 5200
    /// with rank 3 just stores both; neither is derived from the other here.
    /// </summary>
    private int _rankPara;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rankPara", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankPara
    {
      get { return _rankPara; }
      set { _rankPara = value; }
    }
    private int _rank;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _unionCamp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"unionCamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionCamp
    {
      get { return _unionCamp; }
      set { _unionCamp = value; }
    }
    /// <summary>
    /// This is a required int32 and is written even when it is 0.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Like unionName, this field is omitted while "" and comes back as "" when missing.
    /// </summary>
    private string _leaderName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leaderName
    {
      get { return _leaderName; }
      set { _leaderName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
