/*
 * Carries fourteen fields for protobuf-net: eleven required ints, always written even when zero,
 * and three optional strings that start empty and are left off the wire while they equal their
 * declared default. Field numbers follow alphabetical order of the names, so any new member must
 * take a fresh number rather than shifting the existing ones, or peers would misread each other's
 * data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleBeInviteMsg57")]
  public partial class SRoleBeInviteMsg57 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The serializer creates the object through this constructor, so the string fields already
    /// hold their initial values before any input is applied.
    /// </summary>
    public SRoleBeInviteMsg57() {}
    
    private int _campType;
    /// <summary>
    /// Field numbers 1 through 14 all fit a one-byte tag, since tags only grow to two bytes from
    /// field 16 upward.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"campType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int campType
    {
      get { return _campType; }
      set { _campType = value; }
    }
    private int _carrer;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"carrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int carrer
    {
      get { return _carrer; }
      set { _carrer = value; }
    }
    private int _difficultyId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"difficultyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int difficultyId
    {
      get { return _difficultyId; }
      set { _difficultyId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _memberNum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"memberNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int memberNum
    {
      get { return _memberNum; }
      set { _memberNum = value; }
    }
    /// <summary>
    /// Required like the other ints: a team id of zero is still sent, so a reader cannot tell an
    /// unset value from a real zero.
    /// </summary>
    private int _nTeamID;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nTeamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTeamID
    {
      get { return _nTeamID; }
      set { _nTeamID = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    /// <summary>
    /// Initializer and DefaultValue must match: protobuf-net skips a value equal to the attribute's
    /// default, and the reader falls back to the initializer, so a mismatch would change the value
    /// in transit.
    /// </summary>
    private string _spriteName = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"spriteName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string spriteName
    {
      get { return _spriteName; }
      set { _spriteName = value; }
    }
    private int _targetType;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"targetType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetType
    {
      get { return _targetType; }
      set { _targetType = value; }
    }
    private string _teamName = "";
    /// <summary>
    /// Written with tag byte 106 (field 13, length-delimited type 2), then the UTF-8 length and
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"teamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string teamName
    {
      get { return _teamName; }
      set { _teamName = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// Keeps the raw data of field numbers not declared here, created lazily when
    /// GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
