/*
 * Defines a protobuf-net message with no declared fields; a new instance writes nothing, and any
 * unknown fields read are kept for re-encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CClickDoPlutusCatMsg2433")]
  public partial class CClickDoPlutusCatMsg2433 : global::ProtoBuf.IExtensible
  {
    public CClickDoPlutusCatMsg2433() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
