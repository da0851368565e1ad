/*
 * Has no fields; only its type and any extension data it carries reach the serializer.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BCancelMatchMsg417")]
  public partial class BCancelMatchMsg417 : global::ProtoBuf.IExtensible
  {
    public BCancelMatchMsg417() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
