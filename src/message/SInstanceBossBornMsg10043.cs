/*
 * Declares a protobuf contract with no fields, so it serializes to zero bytes and its arrival
 * alone is the signal; any unknown tags land in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInstanceBossBornMsg10043")]
  public partial class SInstanceBossBornMsg10043 : global::ProtoBuf.IExtensible
  {
    public SInstanceBossBornMsg10043() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
