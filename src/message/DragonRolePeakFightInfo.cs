/*
 * Describes one role's peak-fight standing: group type, a nested RoleShowInfo, integral, join
 * count, win-rate text, rank and server name. The integers are required and always written. The
 * nested info is dropped when null, and the two strings are dropped while they are empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonRolePeakFightInfo")]
  public partial class DragonRolePeakFightInfo : global::ProtoBuf.IExtensible
  {
    public DragonRolePeakFightInfo() {}
    
    private int _groupType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"groupType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int groupType
    {
      get { return _groupType; }
      set { _groupType = value; }
    }
    /// <summary>
    /// This nested message is encoded as a length-prefixed sub-message under tag 2. Left null, it
    /// is absent from the output, and readers receive null.
    /// </summary>
    private RoleShowInfo _info = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RoleShowInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private int _integral;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"integral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int integral
    {
      get { return _integral; }
      set { _integral = value; }
    }
    private int _joinPeakFightCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"joinPeakFightCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int joinPeakFightCount
    {
      get { return _joinPeakFightCount; }
      set { _joinPeakFightCount = value; }
    }
    /// <summary>
    /// The win rate travels as text rather than a number, so any calculation on it needs parsing
    /// first. A value of "" means the field was not sent.
    /// </summary>
    private string _joinPeakFightWinRate = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"joinPeakFightWinRate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string joinPeakFightWinRate
    {
      get { return _joinPeakFightWinRate; }
      set { _joinPeakFightWinRate = value; }
    }
    private int _rank;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// Like the win rate, this is optional and defaults to "", so a blank server name costs nothing
    /// on the wire.
    /// </summary>
    private string _serverName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"serverName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string serverName
    {
      get { return _serverName; }
      set { _serverName = value; }
    }
    /// <summary>
    /// Holds any tags that have no matching property here, so they survive re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
