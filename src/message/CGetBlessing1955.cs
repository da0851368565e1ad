/*
 * Declares the empty protobuf-net contract CGetBlessing1955; the extension object keeps wire
 * fields that match no member so that they survive re-encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetBlessing1955")]
  public partial class CGetBlessing1955 : global::ProtoBuf.IExtensible
  {
    public CGetBlessing1955() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
