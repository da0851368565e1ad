/*
 * Describes an activity question as a protobuf-net message. It has six optional answer strings, a
 * repeated answers list, answerscount and answerslimit strings, the question text, and required
 * integers extra_answer, id and type. Each optional string starts as "" and carries
 * DefaultValue(""), so a member still holding "" is left off the wire and an absent field reads
 * back as "". The required integers are always written, even when zero. Fields the class does not
 * declare survive a read and write through extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityQuestionInfo")]
  public partial class ActivityQuestionInfo : global::ProtoBuf.IExtensible
  {
    public ActivityQuestionInfo() {}
    
    /// <summary>
    /// The field initialiser and DefaultValue both use "", so an unset answer is never lost. It is
    /// omitted on write, and the initialiser restores "" when the field is missing on read. answer2
    /// to answer6 follow the same pattern.
    /// </summary>
    private string _answer1 = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"answer1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string answer1
    {
      get { return _answer1; }
      set { _answer1 = value; }
    }
    private string _answer2 = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"answer2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string answer2
    {
      get { return _answer2; }
      set { _answer2 = value; }
    }
    private string _answer3 = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"answer3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string answer3
    {
      get { return _answer3; }
      set { _answer3 = value; }
    }
    private string _answer4 = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"answer4", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string answer4
    {
      get { return _answer4; }
      set { _answer4 = value; }
    }
    private string _answer5 = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"answer5", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string answer5
    {
      get { return _answer5; }
      set { _answer5 = value; }
    }
    private string _answer6 = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"answer6", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string answer6
    {
      get { return _answer6; }
      set { _answer6 = value; }
    }
    /// <summary>
    /// answers is repeated field 7, separate from the six scalar answer fields, and nothing in this
    /// class keeps the two consistent. Deserializing into an object that already has entries
    /// appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _answers = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(7, Name=@"answers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> answers
    {
      get { return _answers; }
    }
  
    /// <summary>
    /// answerscount and answerslimit travel as length-delimited strings, not integers. Changing
    /// either to int would switch its wire type from 2 to 0 and break decoding with existing peers.
    /// </summary>
    private string _answerscount = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"answerscount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string answerscount
    {
      get { return _answerscount; }
      set { _answerscount = value; }
    }
    private string _answerslimit = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"answerslimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string answerslimit
    {
      get { return _answerslimit; }
      set { _answerslimit = value; }
    }
    /// <summary>
    /// Required field 10 is written even at 0. Its key (10 &lt;&lt; 3) | 0 = 80 still fits in one
    /// byte.
    /// </summary>
    private int _extra_answer;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"extra_answer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int extra_answer
    {
      get { return _extra_answer; }
      set { _extra_answer = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Field 12 uses length-delimited wire type 2, giving key (12 &lt;&lt; 3) | 2 = 98. For "abc",
    /// the key would be followed by length 3 and then three UTF-8 bytes.
    /// </summary>
    private string _question = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"question", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string question
    {
      get { return _question; }
      set { _question = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
