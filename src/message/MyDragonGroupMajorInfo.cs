/*
 * Protobuf-net contract with thirteen members: three optional strings, one optional nested
 * DragonGroupLanderGloryInfo, one required bool and eight required integers. Required members are
 * written on every serialization, strings only when not empty, and the nested message only when
 * not null. Field numbers run from 1 to 13, all within a one-byte key.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MyDragonGroupMajorInfo")]
  public partial class MyDragonGroupMajorInfo : global::ProtoBuf.IExtensible
  {
    public MyDragonGroupMajorInfo() {}
    
    /// <summary>
    /// Optional with default "", so an empty value is left off the wire and reads back as "" rather
    /// than null.
    /// </summary>
    private string _content = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private int _currRank;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currRank
    {
      get { return _currRank; }
      set { _currRank = value; }
    }
    private int _exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// Kept as a string rather than a number, so the sender's text is carried unchanged. Like the
    /// other optional strings, it is omitted when empty.
    /// </summary>
    private string _groupId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    private string _groupName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"groupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string groupName
    {
      get { return _groupName; }
      set { _groupName = value; }
    }
    private int _groupTaskId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"groupTaskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int groupTaskId
    {
      get { return _groupTaskId; }
      set { _groupTaskId = value; }
    }
    private int _grouplevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"grouplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grouplevel
    {
      get { return _grouplevel; }
      set { _grouplevel = value; }
    }
    private int _iconBackGround;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"iconBackGround", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int iconBackGround
    {
      get { return _iconBackGround; }
      set { _iconBackGround = value; }
    }
    private int _iconId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"iconId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int iconId
    {
      get { return _iconId; }
      set { _iconId = value; }
    }
    /// <summary>
    /// Null by default and written only when set. A received message without field 10 leaves it
    /// null, so readers must check before dereferencing.
    /// </summary>
    private DragonGroupLanderGloryInfo _info = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DragonGroupLanderGloryInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    /// <summary>
    /// A bool with DataFormat.Default is a varint of 0 or 1. Because the member is required, false
    /// is still written as 0x58 0x00.
    /// </summary>
    private bool _showInPlatForm;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"showInPlatForm", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool showInPlatForm
    {
      get { return _showInPlatForm; }
      set { _showInPlatForm = value; }
    }
    private int _taskLevel;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"taskLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskLevel
    {
      get { return _taskLevel; }
      set { _taskLevel = value; }
    }
    /// <summary>
    /// Field 13 has key 13 &lt;&lt; 3 = 104 (0x68). Field numbers up to 15 keep the key to one
    /// byte.
    /// </summary>
    private int _taskState;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"taskState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskState
    {
      get { return _taskState; }
      set { _taskState = value; }
    }
    /// <summary>
    /// Unknown fields end up here, created lazily by protobuf-net when createIfMissing is true. A
    /// message sent with extra fields therefore keeps them when it is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
