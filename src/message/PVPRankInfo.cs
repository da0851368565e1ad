/*
 * Carries one ranking row as a protobuf-net message with eleven tagged fields: eight required ints
 * and three optional strings that default to empty. Each required int is written on every encode,
 * even when it is 0. A string equal to "" is skipped and reads back as "" from its initializer.
 * The tag numbers, not the property names, identify each field on the wire, so they must match the
 * peer's schema.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPRankInfo")]
  public partial class PVPRankInfo : global::ProtoBuf.IExtensible
  {
    public PVPRankInfo() {}
    
    private int _carrer;
    /// <summary>
    /// The key is (1&lt;&lt;3)|0 = 0x08, followed by the varint value; because the member is
    /// required, 0 still produces 0x08 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"carrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int carrer
    {
      get { return _carrer; }
      set { _carrer = value; }
    }
    private int _integral;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"integral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int integral
    {
      get { return _integral; }
      set { _integral = value; }
    }
    private int _joinFightCout;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"joinFightCout", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int joinFightCout
    {
      get { return _joinFightCout; }
      set { _joinFightCout = value; }
    }
    /// <summary>
    /// The value is kept as text and nothing here parses or checks it, so its content is entirely
    /// up to the sender.
    /// </summary>
    private string _joinPeakFightWinRate = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"joinPeakFightWinRate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string joinPeakFightWinRate
    {
      get { return _joinPeakFightWinRate; }
      set { _joinPeakFightWinRate = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private string _name = "";
    /// <summary>
    /// The same omit-on-empty rule applies: name = "" adds no bytes, while name = "ab" adds key
    /// 0x32 ((6&lt;&lt;3)|2), a length byte 0x02 and two UTF-8 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    private int _rank;
    /// <summary>
    /// A negative value here, as with any TwosComplement int, encodes as 10 bytes after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private string _serverName = "";
    /// <summary>
    /// The key for tag 10 is (10&lt;&lt;3)|2 = 82, which still fits in one byte because it is under
    /// 128.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"serverName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string serverName
    {
      get { return _serverName; }
      set { _serverName = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    /// <summary>
    /// Stores fields whose tags are not declared above, so that re-encoding does not drop them; it
    /// is created only when first needed.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
