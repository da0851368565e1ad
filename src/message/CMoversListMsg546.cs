/*
 * A protobuf-net contract with no fields. Its payload is empty unless unknown fields were kept in
 * extensionObject during a read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMoversListMsg546")]
  public partial class CMoversListMsg546 : global::ProtoBuf.IExtensible
  {
    public CMoversListMsg546() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
