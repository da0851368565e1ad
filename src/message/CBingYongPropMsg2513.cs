/*
 * Field-less contract whose serialized body is empty; any undeclared fields read in are held by
 * extensionObject and written back on the next serialize.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBingYongPropMsg2513")]
  public partial class CBingYongPropMsg2513 : global::ProtoBuf.IExtensible
  {
    public CBingYongPropMsg2513() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
