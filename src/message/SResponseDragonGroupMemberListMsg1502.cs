/*
 * Carries NearRoleInfo entries, the same element type the role-list reply uses, as repeated field
 * 1, with unknown fields kept through the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseDragonGroupMemberListMsg1502")]
  public partial class SResponseDragonGroupMemberListMsg1502 : global::ProtoBuf.IExtensible
  {
    public SResponseDragonGroupMemberListMsg1502() {}
    
    /// <summary>
    /// Initialised once and exposed without a setter, so a reply with no members decodes to an
    /// empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NearRoleInfo> _members = new global::System.Collections.Generic.List<NearRoleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NearRoleInfo> members
    {
      get { return _members; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
