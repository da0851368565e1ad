/*
 * Field-less protobuf-net contract whose body is empty on the wire; extensionObject, created on
 * demand by GetExtensionObject, holds any fields a newer peer sends that this class does not
 * declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CApplayRideMyMountResult557")]
  public partial class CApplayRideMyMountResult557 : global::ProtoBuf.IExtensible
  {
    public CApplayRideMyMountResult557() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
