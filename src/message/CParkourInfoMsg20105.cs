/*
 * A protobuf-net message with no fields, so its body is empty. Fields it does not know are kept in
 * storage that GetExtensionObject creates on demand.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CParkourInfoMsg20105")]
  public partial class CParkourInfoMsg20105 : global::ProtoBuf.IExtensible
  {
    public CParkourInfoMsg20105() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
