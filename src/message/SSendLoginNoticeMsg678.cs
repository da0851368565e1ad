/*
 * Carries a repeated list of LoginNoticeInfo at tag 1; protobuf-net keeps element order, so
 * entries arrive in the sequence the sender added them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendLoginNoticeMsg678")]
  public partial class SSendLoginNoticeMsg678 : global::ProtoBuf.IExtensible
  {
    public SSendLoginNoticeMsg678() {}
    
    /// <summary>
    /// Never null; the getter always hands back this one instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LoginNoticeInfo> _noticeInfo = new global::System.Collections.Generic.List<LoginNoticeInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"noticeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LoginNoticeInfo> noticeInfo
    {
      get { return _noticeInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
