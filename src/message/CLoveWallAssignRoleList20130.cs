/*
 * A protobuf-net contract with no declared fields. A new instance serializes to no bytes, and
 * unknown fields met while reading go to the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLoveWallAssignRoleList20130")]
  public partial class CLoveWallAssignRoleList20130 : global::ProtoBuf.IExtensible
  {
    public CLoveWallAssignRoleList20130() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
