/*
 * Defines a protobuf-net contract with no fields of its own, so an instance serializes to zero
 * bytes unless its extension store holds unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDartCarEndPointMsg1029")]
  public partial class SDartCarEndPointMsg1029 : global::ProtoBuf.IExtensible
  {
    public SDartCarEndPointMsg1029() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
