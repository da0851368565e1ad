/*
 * Carries a list of GMQuestionInfo entries with an optional askManInfo string and required
 * currentIndex and endTime ints, as a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BOpenGmWorldQuestionMsg2455")]
  public partial class BOpenGmWorldQuestionMsg2455 : global::ProtoBuf.IExtensible
  {
    public BOpenGmWorldQuestionMsg2455() {}
    
    private string _askManInfo = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"askManInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string askManInfo
    {
      get { return _askManInfo; }
      set { _askManInfo = value; }
    }
    private int _currentIndex;
    /// <summary>
    /// Nothing ties currentIndex to qInfo; a reader that indexes the list with it must check it
    /// lies in 0 to Count - 1 first, since an empty list makes any index invalid.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currentIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentIndex
    {
      get { return _currentIndex; }
      set { _currentIndex = value; }
    }
    private int _endTime;
    /// <summary>
    /// endTime is a plain int with no unit stated in the contract, and it is always written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Never null; entries keep their order on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GMQuestionInfo> _qInfo = new global::System.Collections.Generic.List<GMQuestionInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"qInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GMQuestionInfo> qInfo
    {
      get { return _qInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
