/*
 * Declares CGetNormalTranscriptMsg2328 as a field-less protobuf-net contract; the extension object
 * keeps wire fields that match no member so that they are written back out.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetNormalTranscriptMsg2328")]
  public partial class CGetNormalTranscriptMsg2328 : global::ProtoBuf.IExtensible
  {
    public CGetNormalTranscriptMsg2328() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
