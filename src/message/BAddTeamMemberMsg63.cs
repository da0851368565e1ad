/*
 * Wraps a single optional TeamMemberInfo as a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BAddTeamMemberMsg63")]
  public partial class BAddTeamMemberMsg63 : global::ProtoBuf.IExtensible
  {
    public BAddTeamMemberMsg63() {}
    
    /// <summary>
    /// A null reference writes no tag 1, so an instance left at null serializes to no bytes unless
    /// extension data is present.
    /// </summary>
    private TeamMemberInfo _memberInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"memberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamMemberInfo memberInfo
    {
      get { return _memberInfo; }
      set { _memberInfo = value; }
    }
    /// <summary>
    /// Holds unknown fields for round-tripping.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
