/*
 * Describes one entry of a team listing with twenty members at tags 1 to 20, covering the team,
 * its leader and its members. Most are required ints written on every serialize, and five strings
 * are optional and dropped while they equal "". Three repeated lists, at tags 3, 11 and 19, are
 * never null and grow as protobuf-net reads each element. No method links the fields, so nothing
 * here checks that the lists and the ints agree with one another.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamListItemInfo")]
  public partial class TeamListItemInfo : global::ProtoBuf.IExtensible
  {
    public TeamListItemInfo() {}
    
    private int _carModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"carModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int carModelId
    {
      get { return _carModelId; }
      set { _carModelId = value; }
    }
    private int _difficultyId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"difficultyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int difficultyId
    {
      get { return _difficultyId; }
      set { _difficultyId = value; }
    }
    /// <summary>
    /// Each string is written as its own length-prefixed field under tag 3, and an empty list adds
    /// no bytes. The list exists from construction and has only a getter, so callers fill it with
    /// Add rather than by assignment.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _dragongroup = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"dragongroup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> dragongroup
    {
      get { return _dragongroup; }
    }
  
    private int _leaderId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"leaderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderId
    {
      get { return _leaderId; }
      set { _leaderId = value; }
    }
    /// <summary>
    /// Optional with a "" default: an empty leader name is not written at all, and a message
    /// without tag 5 leaves the field at "".
    /// </summary>
    private string _leaderName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leaderName
    {
      get { return _leaderName; }
      set { _leaderName = value; }
    }
    private string _leaderUnionName = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"leaderUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leaderUnionName
    {
      get { return _leaderUnionName; }
      set { _leaderUnionName = value; }
    }
    /// <summary>
    /// Required, so it goes out under tag 7 on every serialize, zero included.
    /// </summary>
    private int _leadercamp;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"leadercamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leadercamp
    {
      get { return _leadercamp; }
      set { _leadercamp = value; }
    }
    private int _leadercareer;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"leadercareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leadercareer
    {
      get { return _leadercareer; }
      set { _leadercareer = value; }
    }
    private int _leaderlevel;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"leaderlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderlevel
    {
      get { return _leaderlevel; }
      set { _leaderlevel = value; }
    }
    private int _leaderpeaklevel;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"leaderpeaklevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderpeaklevel
    {
      get { return _leaderpeaklevel; }
      set { _leaderpeaklevel = value; }
    }
    /// <summary>
    /// Not marked IsPacked, so every element costs its own tag byte. For example, three entries of
    /// value 5 take six bytes: one tag byte and one value byte each.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _membersCareer = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(11, Name=@"membersCareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> membersCareer
    {
      get { return _membersCareer; }
    }
  
    /// <summary>
    /// An int id like TeamBaseInfo.nTeamId, though here under tag 12. Nothing in these classes
    /// copies one into the other.
    /// </summary>
    private int _nTeamId;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"nTeamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTeamId
    {
      get { return _nTeamId; }
      set { _nTeamId = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    /// <summary>
    /// protobuf-net writes strings as UTF-8 after a length prefix, so non-ASCII text takes more
    /// bytes than its character count.
    /// </summary>
    private string _teamContent = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"teamContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string teamContent
    {
      get { return _teamContent; }
      set { _teamContent = value; }
    }
    /// <summary>
    /// An empty team name is skipped on write, the same as the other "" defaults in this class.
    /// </summary>
    private string _teamName = "";
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"teamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string teamName
    {
      get { return _teamName; }
      set { _teamName = value; }
    }
    private int _teamNums;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"teamNums", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamNums
    {
      get { return _teamNums; }
      set { _teamNums = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// A list of ints here, unlike the single int union in TeamMemberInfo. Like the other two
    /// lists, it is read-only, never null, and appended to on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _union = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(19, Name=@"union", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> union
    {
      get { return _union; }
    }
  
    /// <summary>
    /// The contract runs from tag 1 to 20 with no gaps. A new field needs a tag above 20, and older
    /// readers then keep it in their extension object instead of failing.
    /// </summary>
    private int _weight;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"weight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weight
    {
      get { return _weight; }
      set { _weight = value; }
    }
    /// <summary>
    /// Stores any tags this class does not declare; it stays null until protobuf-net requests it
    /// with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
