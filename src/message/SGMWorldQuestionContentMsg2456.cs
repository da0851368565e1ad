/*
 * Carries two required integers for protobuf-net, index at tag 1 and questionId at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGMWorldQuestionContentMsg2456")]
  public partial class SGMWorldQuestionContentMsg2456 : global::ProtoBuf.IExtensible
  {
    public SGMWorldQuestionContentMsg2456() {}
    
    /// <summary>
    /// IsRequired makes the writer emit this tag even at its default of 0, so the encoded message
    /// always contains it.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _questionId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"questionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int questionId
    {
      get { return _questionId; }
      set { _questionId = value; }
    }
    /// <summary>
    /// Filled lazily through IExtensible with fields whose tags this contract does not define, so
    /// they are written back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
