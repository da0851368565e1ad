/*
 * Declares no fields, so its serialized form is empty unless extension data was kept from a read.
 * Only the choice of type carries meaning.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestPopUIMsg1296")]
  public partial class CRequestPopUIMsg1296 : global::ProtoBuf.IExtensible {
    public CRequestPopUIMsg1296() {}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
