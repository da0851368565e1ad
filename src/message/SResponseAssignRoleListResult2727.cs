/*
 * Carries three lists of the same NearRoleInfo type that the wire tells apart only by field
 * number: 1 for friendRoles, 2 for lastChatRoles and 3 for unionRoles. Renumbering any of them
 * would send entries into the wrong list on the decoding side, because the element type alone
 * cannot distinguish them. Each list may be empty, and nothing in the type stops a role from
 * appearing in more than one list.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseAssignRoleListResult2727")]
  public partial class SResponseAssignRoleListResult2727 : global::ProtoBuf.IExtensible
  {
    public SResponseAssignRoleListResult2727() {}
    
    /// <summary>
    /// Field 1. Appending here changes only this list, because each of the three lists is its own
    /// List instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NearRoleInfo> _friendRoles = new global::System.Collections.Generic.List<NearRoleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"friendRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NearRoleInfo> friendRoles
    {
      get { return _friendRoles; }
    }
  
    /// <summary>
    /// Field 2, filled from the field-2 records in the order they appear on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NearRoleInfo> _lastChatRoles = new global::System.Collections.Generic.List<NearRoleInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"lastChatRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NearRoleInfo> lastChatRoles
    {
      get { return _lastChatRoles; }
    }
  
    /// <summary>
    /// Field 3. An absent field leaves this list empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NearRoleInfo> _unionRoles = new global::System.Collections.Generic.List<NearRoleInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"unionRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NearRoleInfo> unionRoles
    {
      get { return _unionRoles; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
