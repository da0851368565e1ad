/*
 * Wraps one optional HeadFrameInfo sub-message at tag 1 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SHeadFrameOverTimeOrAddMsgResult2714")]
  public partial class SHeadFrameOverTimeOrAddMsgResult2714 : global::ProtoBuf.IExtensible
  {
    public SHeadFrameOverTimeOrAddMsgResult2714() {}
    
    /// <summary>
    /// Null by default; when it is null nothing is written and the encoded message is empty, and a
    /// reader that finds no tag 1 leaves it null, so callers must check before use.
    /// </summary>
    private HeadFrameInfo _headFrameInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"headFrameInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public HeadFrameInfo headFrameInfo
    {
      get { return _headFrameInfo; }
      set { _headFrameInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
