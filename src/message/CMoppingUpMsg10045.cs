/*
 * A protobuf-net contract with no declared fields. Serializing a new instance yields zero bytes,
 * and unknown fields from a read stay in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMoppingUpMsg10045")]
  public partial class CMoppingUpMsg10045 : global::ProtoBuf.IExtensible
  {
    public CMoppingUpMsg10045() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
