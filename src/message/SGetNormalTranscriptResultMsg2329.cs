/*
 * Wraps a repeated list of GetNormalTranscriptResultInfo sub-messages at tag 1 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetNormalTranscriptResultMsg2329")]
  public partial class SGetNormalTranscriptResultMsg2329 : global::ProtoBuf.IExtensible
  {
    public SGetNormalTranscriptResultMsg2329() {}
    
    /// <summary>
    /// Getter-only and readonly, so callers add or clear entries instead of assigning a new list;
    /// an empty list encodes to nothing and decodes back as an empty, non-null list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GetNormalTranscriptResultInfo> _info = new global::System.Collections.Generic.List<GetNormalTranscriptResultInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GetNormalTranscriptResultInfo> info
    {
      get { return _info; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
