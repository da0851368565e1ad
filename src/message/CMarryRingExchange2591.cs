/*
 * A protobuf-net contract with no members of its own. It serializes to nothing unless unknown
 * fields were kept in extensionObject during a read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMarryRingExchange2591")]
  public partial class CMarryRingExchange2591 : global::ProtoBuf.IExtensible
  {
    public CMarryRingExchange2591() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
