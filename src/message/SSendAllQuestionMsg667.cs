/*
 * Holds six numbered protobuf fields: five required ints and one repeated int list, idList, at tag
 * 3. Tag numbers, not property order, define the wire layout, so renumbering any ProtoMember
 * breaks compatibility with peers that encode or decode this message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendAllQuestionMsg667")]
  public partial class SSendAllQuestionMsg667 : global::ProtoBuf.IExtensible
  {
    public SSendAllQuestionMsg667() {}
    
    private int _cirrectNum;
    /// <summary>
    /// IsRequired makes protobuf-net write this value even when it is 0, so a zero cirrectNum still
    /// appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cirrectNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cirrectNum
    {
      get { return _cirrectNum; }
      set { _cirrectNum = value; }
    }
    private int _dailyQuestionModelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dailyQuestionModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dailyQuestionModelId
    {
      get { return _dailyQuestionModelId; }
      set { _dailyQuestionModelId = value; }
    }
    /// <summary>
    /// Get-only, so protobuf-net fills this existing list when decoding; an empty list writes
    /// nothing for tag 3, so to a reader empty and absent look the same.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _idList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"idList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> idList
    {
      get { return _idList; }
    }
  
    private int _score;
    /// <summary>
    /// TwosComplement encodes as a plain varint, so a negative score is accepted but costs ten
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    private int _step;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int step
    {
      get { return _step; }
      set { _step = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
