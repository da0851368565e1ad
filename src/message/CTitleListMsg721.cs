/*
 * Has no declared members; an instance serializes as an empty protobuf payload unless unknown
 * fields were kept from a read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTitleListMsg721")]
  public partial class CTitleListMsg721 : global::ProtoBuf.IExtensible
  {
    public CTitleListMsg721() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
