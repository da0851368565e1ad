/*
 * Protobuf-net contract with a repeated int, answerIndex, at tag 1 and required ints questionId at
 * tag 2 and type at tag 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSubmitAnswerMsg668")]
  public partial class CSubmitAnswerMsg668 : global::ProtoBuf.IExtensible
  {
    public CSubmitAnswerMsg668() {}
    
    private readonly global::System.Collections.Generic.List<int> _answerIndex = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The list is readonly and filled with Add. It is not packed, so answers 1 and 3 go out as two
    /// separate tag-1 varints. An empty list writes nothing, while questionId and type are still
    /// sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"answerIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> answerIndex
    {
      get { return _answerIndex; }
    }
  
    private int _questionId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"questionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int questionId
    {
      get { return _questionId; }
      set { _questionId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
