/*
 * Protobuf-net message that declares no fields and therefore encodes as zero bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CHeadFrameReadMsg2717")]
  public partial class CHeadFrameReadMsg2717 : global::ProtoBuf.IExtensible
  {
    public CHeadFrameReadMsg2717() {}
    
    /// <summary>
    /// Created on demand, this keeps fields that arrive without a matching member.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
