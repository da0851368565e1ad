/*
 * Describes one rank entry as a protobuf message: required ints bossId, duration, hurtPercent and
 * unionId, with optional strings roleName and unionName. protobuf-net always writes the four ints
 * and leaves out either string while it equals "". Fields are matched by tag number, so the mix of
 * required and optional members must stay in step with the peer's schema.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionBossRankListInfo")]
  public partial class UnionBossRankListInfo : global::ProtoBuf.IExtensible
  {
    public UnionBossRankListInfo() {}
    
    private int _bossId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bossId
    {
      get { return _bossId; }
      set { _bossId = value; }
    }
    private int _duration;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int duration
    {
      get { return _duration; }
      set { _duration = value; }
    }
    /// <summary>
    /// hurtPercent is an int, so any fractional part is already gone before it reaches this field.
    /// The class does not bound it to 0 through 100.
    /// </summary>
    private int _hurtPercent;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hurtPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hurtPercent
    {
      get { return _hurtPercent; }
      set { _hurtPercent = value; }
    }
    private string _roleName = "";
    /// <summary>
    /// roleName and unionName are optional with DefaultValue(""), so an empty name is not sent and
    /// a missing tag decodes to "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _unionId;
    /// <summary>
    /// unionId is required and sits between the two optional strings. Its tag 5, not its position
    /// in the class, is what the decoder matches.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// Holds tags this class does not declare, so newer fields survive a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
