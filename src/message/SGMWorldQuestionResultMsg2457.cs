/*
 * Pairs a required integer indexId with a required boolean result for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGMWorldQuestionResultMsg2457")]
  public partial class SGMWorldQuestionResultMsg2457 : global::ProtoBuf.IExtensible
  {
    public SGMWorldQuestionResultMsg2457() {}
    
    private int _indexId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"indexId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int indexId
    {
      get { return _indexId; }
      set { _indexId = value; }
    }
    /// <summary>
    /// Encoded as a varint of 0 or 1; because it is required, false is still written.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Reached only through the explicit IExtensible implementation below, which creates the store
    /// on demand when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
