/*
 * A protobuf-net contract with no declared fields. Its serialized form is empty apart from any
 * unknown fields stored in extensionObject while reading.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMyselfRecord1937")]
  public partial class CMyselfRecord1937 : global::ProtoBuf.IExtensible
  {
    public CMyselfRecord1937() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
