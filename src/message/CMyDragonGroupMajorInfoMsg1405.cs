/*
 * A protobuf-net contract that declares no fields. A new instance writes zero bytes, and unknown
 * fields met while reading are stored in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMyDragonGroupMajorInfoMsg1405")]
  public partial class CMyDragonGroupMajorInfoMsg1405 : global::ProtoBuf.IExtensible
  {
    public CMyDragonGroupMajorInfoMsg1405() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
