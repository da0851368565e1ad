/*
 * A protobuf-net message with no fields. It encodes to zero bytes and preserves any unknown fields
 * it receives in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CExtraGradeNum2450")]
  public partial class CExtraGradeNum2450 : global::ProtoBuf.IExtensible
  {
    public CExtraGradeNum2450() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
