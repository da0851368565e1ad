/*
 * Defines a protobuf-net reply holding three repeated NearRoleInfo lists, numbered 1 to 3 on the
 * wire. Each list is created with the object and exposed get-only. Reading therefore appends
 * decoded entries to the existing instance, and writing emits one field per element in list order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLoveWallAssignRoleListResult20131")]
  public partial class SLoveWallAssignRoleListResult20131 : global::ProtoBuf.IExtensible
  {
    public SLoveWallAssignRoleListResult20131() {}
    
    /// <summary>
    /// Readonly, so the property never returns null. An empty list writes nothing and reads back as
    /// empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NearRoleInfo> _friendRoles = new global::System.Collections.Generic.List<NearRoleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"friendRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NearRoleInfo> friendRoles
    {
      get { return _friendRoles; }
    }
  
    private readonly global::System.Collections.Generic.List<NearRoleInfo> _otherRoles = new global::System.Collections.Generic.List<NearRoleInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"otherRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NearRoleInfo> otherRoles
    {
      get { return _otherRoles; }
    }
  
    private readonly global::System.Collections.Generic.List<NearRoleInfo> _unionRoles = new global::System.Collections.Generic.List<NearRoleInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"unionRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NearRoleInfo> unionRoles
    {
      get { return _unionRoles; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface member. Fields with tags this class does not map are kept in
    /// extensionObject, which is created on demand only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
