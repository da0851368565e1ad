/*
 * Defines a protobuf-net message of eleven fields, numbered 1 to 11 in alphabetical name order:
 * seven required ints, three optional strings and one optional nested Vector2Msg. Required ints
 * are always written, even at 0. The optional members are skipped when they hold their default, so
 * the reader sees "" or null for anything not sent.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SManualSendHelpInfoMsg1086")]
  public partial class SManualSendHelpInfoMsg1086 : global::ProtoBuf.IExtensible
  {
    public SManualSendHelpInfoMsg1086() {}
    
    /// <summary>
    /// Required field, so it is written even when 0. TwosComplement means a plain varint: 7 takes
    /// one byte, but a negative value such as -1 takes ten.
    /// </summary>
    private int _career;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    /// <summary>
    /// The default "" matches the DefaultValue attribute, so an empty name costs no bytes and a
    /// missing one reads back as "".
    /// </summary>
    private string _killerName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"killerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string killerName
    {
      get { return _killerName; }
      set { _killerName = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    /// <summary>
    /// Null until set. A null pos is left out of the output, and an absent field leaves it null
    /// after reading, so readers must check for null before use.
    /// </summary>
    private Vector2Msg _pos = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    /// <summary>
    /// Carried as a 32-bit signed int, with the same varint encoding as the other required ints.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private int _worldId;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldId
    {
      get { return _worldId; }
      set { _worldId = value; }
    }
    /// <summary>
    /// Holds fields with tags this class does not map, so they survive a read-and-write round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
