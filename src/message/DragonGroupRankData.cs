/*
 * Holds one row of a group ranking as a protobuf-net contract: the group and leader names, a
 * level, a rank and a rankPara number.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonGroupRankData")]
  public partial class DragonGroupRankData : global::ProtoBuf.IExtensible
  {
    public DragonGroupRankData() {}
    
    /// <summary>
    /// Both names are optional and are skipped while equal to "". A row with blank names therefore
    /// carries only the three required integers.
    /// </summary>
    private string _dragonGroupName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dragonGroupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string dragonGroupName
    {
      get { return _dragonGroupName; }
      set { _dragonGroupName = value; }
    }
    private string _leaderName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leaderName
    {
      get { return _leaderName; }
      set { _leaderName = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// rank and rankPara are required, so a rank of 0 is sent explicitly rather than omitted.
    /// </summary>
    private int _rank;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// This is a TwosComplement varint, so small positive values take one byte. For example, 100 is
    /// a single 0x64 byte after the key 0x28.
    /// </summary>
    private int _rankPara;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rankPara", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankPara
    {
      get { return _rankPara; }
      set { _rankPara = value; }
    }
    /// <summary>
    /// Stores tags this class does not declare, so they are written back out on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
