/*
 * An empty protobuf-net message that writes no members. GetExtensionObject creates storage for
 * unknown fields only when it is called with createIfMissing set to true.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenFireWorks99Msg10010")]
  public partial class COpenFireWorks99Msg10010 : global::ProtoBuf.IExtensible
  {
    public COpenFireWorks99Msg10010() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
