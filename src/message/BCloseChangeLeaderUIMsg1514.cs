/*
 * Has no fields; its serialized form is empty unless extension data is present.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BCloseChangeLeaderUIMsg1514")]
  public partial class BCloseChangeLeaderUIMsg1514 : global::ProtoBuf.IExtensible
  {
    public BCloseChangeLeaderUIMsg1514() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
