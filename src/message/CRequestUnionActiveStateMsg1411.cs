/*
 * Empty protobuf-net request contract; no member is written, and fields it does not recognise are
 * kept in extensionObject for round-tripping.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionActiveStateMsg1411")]
  public partial class CRequestUnionActiveStateMsg1411 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionActiveStateMsg1411() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
