/*
 * Combines three required ints, two required bools and a required float under tags 1 to 6 in a
 * protobuf-net message. Each encode writes all six fields, even when they hold 0, false or 0.0.
 * The float travels as four fixed bytes and the other fields as varints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PersonalDungeonGradeInfo")]
  public partial class PersonalDungeonGradeInfo : global::ProtoBuf.IExtensible
  {
    public PersonalDungeonGradeInfo() {}
    
    private int _dieNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dieNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dieNum
    {
      get { return _dieNum; }
      set { _dieNum = value; }
    }
    private bool _firestReward;
    /// <summary>
    /// A bool is encoded as a varint of 0 or 1, so false at tag 2 becomes 0x10 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"firestReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool firestReward
    {
      get { return _firestReward; }
      set { _firestReward = value; }
    }
    private int _gradeId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gradeId
    {
      get { return _gradeId; }
      set { _gradeId = value; }
    }
    private bool _isCan;
    /// <summary>
    /// Encoded as key 0x20 ((4&lt;&lt;3)|0) followed by 0x01 for true or 0x00 for false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isCan", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isCan
    {
      get { return _isCan; }
      set { _isCan = value; }
    }
    private int _modelId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    private float _progressNum;
    /// <summary>
    /// FixedSize on a float selects wire type 5: the key 0x35 ((6&lt;&lt;3)|5) is followed by four
    /// little-endian IEEE 754 bytes, whatever the value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"progressNum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float progressNum
    {
      get { return _progressNum; }
      set { _progressNum = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
