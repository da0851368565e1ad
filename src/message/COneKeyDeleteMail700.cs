/*
 * A protobuf-net contract that declares no fields. A new instance serializes to nothing, and only
 * unknown fields kept in extensionObject can add bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COneKeyDeleteMail700")]
  public partial class COneKeyDeleteMail700 : global::ProtoBuf.IExtensible
  {
    public COneKeyDeleteMail700() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
