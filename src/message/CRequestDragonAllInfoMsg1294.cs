/*
 * Has no data members of its own, so an instance normally serializes to an empty payload. Any
 * undeclared fields read from the wire are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestDragonAllInfoMsg1294")]
  public partial class CRequestDragonAllInfoMsg1294 : global::ProtoBuf.IExtensible {
    public CRequestDragonAllInfoMsg1294() {}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
