/*
 * Declares an empty protobuf-net contract: with no members it serializes to zero bytes, so only
 * the message type itself carries meaning, plus any preserved unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpGradeBossMsg852")]
  public partial class CUpGradeBossMsg852 : global::ProtoBuf.IExtensible
  {
    public CUpGradeBossMsg852() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
