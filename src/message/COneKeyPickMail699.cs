/*
 * A protobuf-net message with no fields. It serializes to an empty body, and any unknown fields
 * read from the wire are kept in a lazily created extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COneKeyPickMail699")]
  public partial class COneKeyPickMail699 : global::ProtoBuf.IExtensible
  {
    public COneKeyPickMail699() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
