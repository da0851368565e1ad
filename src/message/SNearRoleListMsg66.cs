/*
 * Wraps a repeated list of NearRoleInfo entries as protobuf field 1. The getter-only list exists
 * from construction, so protobuf-net appends decoded items into it, and an absent field leaves it
 * empty rather than null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SNearRoleListMsg66")]
  public partial class SNearRoleListMsg66 : global::ProtoBuf.IExtensible
  {
    public SNearRoleListMsg66() {}
    
    /// <summary>
    /// Being readonly, the list is filled or cleared in place and is never replaced.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NearRoleInfo> _nearRoles = new global::System.Collections.Generic.List<NearRoleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"nearRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NearRoleInfo> nearRoles
    {
      get { return _nearRoles; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
