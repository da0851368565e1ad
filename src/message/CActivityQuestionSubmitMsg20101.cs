/*
 * Protobuf-net contract sending a repeated list of string answers at tag 1 along with required
 * int32 id and qId at tags 2 and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CActivityQuestionSubmitMsg20101")]
  public partial class CActivityQuestionSubmitMsg20101 : global::ProtoBuf.IExtensible
  {
    public CActivityQuestionSubmitMsg20101() {}
    
    /// <summary>
    /// Getter-only and never null; items are written one tagged entry each in list order, and
    /// reading appends to the list, so an instance reused for merging keeps its earlier answers.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _answers = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"answers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> answers
    {
      get { return _answers; }
    }
  
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// qId follows id; the two are separate required fields with no check relating them.
    /// </summary>
    private int _qId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"qId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int qId
    {
      get { return _qId; }
      set { _qId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
