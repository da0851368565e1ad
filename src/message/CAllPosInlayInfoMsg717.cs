/*
 * Contract with no declared fields, so a fresh instance serializes to zero bytes and the message
 * type alone carries the request; only unknown fields kept in extensionObject add bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAllPosInlayInfoMsg717")]
  public partial class CAllPosInlayInfoMsg717 : global::ProtoBuf.IExtensible
  {
    public CAllPosInlayInfoMsg717() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
