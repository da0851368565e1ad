/*
 * Protobuf-net contract of two optional strings. When both equal "", nothing is written, so the
 * message serializes to zero bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginNoticeInfo")]
  public partial class LoginNoticeInfo : global::ProtoBuf.IExtensible
  {
    public LoginNoticeInfo() {}
    
    /// <summary>
    /// Empty content is skipped on write, and an absent tag 1 reads as "", so readers need no null
    /// check after deserializing.
    /// </summary>
    private string _noticeContent = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"noticeContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string noticeContent
    {
      get { return _noticeContent; }
      set { _noticeContent = value; }
    }
    private string _noticeTitle = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"noticeTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string noticeTitle
    {
      get { return _noticeTitle; }
      set { _noticeTitle = value; }
    }
    /// <summary>
    /// Collects tags not declared here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
