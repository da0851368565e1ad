/*
 * Declares CGetLuckCarAllInfoMsg10028 as a protobuf-net contract without fields; only unknown
 * fields kept by the extension object are ever written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetLuckCarAllInfoMsg10028")]
  public partial class CGetLuckCarAllInfoMsg10028 : global::ProtoBuf.IExtensible
  {
    public CGetLuckCarAllInfoMsg10028() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
