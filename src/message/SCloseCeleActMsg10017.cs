/*
 * Defines a protobuf-net contract with no fields of its own; only unknown tags kept in its
 * extension store can make its encoding non-empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCloseCeleActMsg10017")]
  public partial class SCloseCeleActMsg10017 : global::ProtoBuf.IExtensible
  {
    public SCloseCeleActMsg10017() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
