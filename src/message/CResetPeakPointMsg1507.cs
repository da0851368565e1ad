/*
 * Field-less protobuf-net request contract; its serialized body is empty, and unknown incoming
 * fields are kept in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CResetPeakPointMsg1507")]
  public partial class CResetPeakPointMsg1507 : global::ProtoBuf.IExtensible
  {
    public CResetPeakPointMsg1507() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
