/*
 * Declares CGetOpenedInstanceGroupListMsg426 as an empty protobuf-net contract; its body consists
 * only of unknown fields, if any, kept by the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetOpenedInstanceGroupListMsg426")]
  public partial class CGetOpenedInstanceGroupListMsg426 : global::ProtoBuf.IExtensible
  {
    public CGetOpenedInstanceGroupListMsg426() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
