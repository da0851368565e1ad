/*
 * Protobuf-net contract that declares no fields, so an instance serializes to zero bytes unless
 * its extension store carries fields read from earlier input.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAdditionFireMsg818")]
  public partial class CAdditionFireMsg818 : global::ProtoBuf.IExtensible
  {
    public CAdditionFireMsg818() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
