/*
 * Holds one task record as a protobuf message of fifteen members: an optional string goto,
 * thirteen required ints and one required bool, isFinish. Each property is bound to a ProtoMember
 * tag from 1 to 15, and protobuf-net encodes and decodes the fields by those tags rather than by
 * name. Because every tag is 15 or below, each field key fits in a single byte on the wire. A tag
 * of 16 or higher would need two bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TombOrderTaskInfo")]
  public partial class TombOrderTaskInfo : global::ProtoBuf.IExtensible
  {
    public TombOrderTaskInfo() {}
    
    /// <summary>
    /// goto is optional with a "" default, so an empty value is not written and a missing tag 1
    /// decodes to "".
    /// </summary>
    private string _goto = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goto", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string @goto
    {
      get { return _goto; }
      set { _goto = value; }
    }
    private int _des;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"des", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int des
    {
      get { return _des; }
      set { _des = value; }
    }
    private int _exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _finishNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"finishNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int finishNum
    {
      get { return _finishNum; }
      set { _finishNum = value; }
    }
    private bool _isFinish;
    /// <summary>
    /// DataFormat.Default for a bool writes a varint of 0 or 1, and because the field is required,
    /// false is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isFinish", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isFinish
    {
      get { return _isFinish; }
      set { _isFinish = value; }
    }
    private int _isRepeatable;
    /// <summary>
    /// isRepeatable is declared int, not bool, so any int value can arrive here and the type does
    /// not limit it to 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"isRepeatable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isRepeatable
    {
      get { return _isRepeatable; }
      set { _isRepeatable = value; }
    }
    private int _name;
    /// <summary>
    /// name is an int here, not a string, so the wire carries a number in tag 7 and no text.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _para1;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"para1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int para1
    {
      get { return _para1; }
      set { _para1 = value; }
    }
    private int _para2;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"para2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int para2
    {
      get { return _para2; }
      set { _para2 = value; }
    }
    private int _pic;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"pic", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pic
    {
      get { return _pic; }
      set { _pic = value; }
    }
    private int _sort;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    private int _taskId;
    /// <summary>
    /// taskId is required like the other ints, so a task with id 0 is still written explicitly and
    /// is not dropped from the message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    private int _tombOrder;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"tombOrder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tombOrder
    {
      get { return _tombOrder; }
      set { _tombOrder = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _week;
    /// <summary>
    /// Tag 15 is the last tag that fits a one-byte key. A member added with tag 16 or above would
    /// cost an extra byte per occurrence.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"week", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int week
    {
      get { return _week; }
      set { _week = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
