/*
 * Announces who landed the first hit on a boss. It identifies the boss, a role and a union by
 * required integer ids, and carries the role and union names as optional strings.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBossFirstKnife2220")]
  public partial class SBossFirstKnife2220 : global::ProtoBuf.IExtensible
  {
    public SBossFirstKnife2220() {}
    
    /// <summary>
    /// The contract Name repeats the spelling boosId. The wire uses field number 1, so renaming the
    /// property does not break binary compatibility.
    /// </summary>
    private int _boosId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boosId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boosId
    {
      get { return _boosId; }
      set { _boosId = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// This field defaults to the empty string and is marked DefaultValue(""). An empty name is
    /// therefore not written, and a missing field reads back as empty rather than null.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// Has the same empty-string default as roleName, so an unset union name cannot be told apart
    /// from one sent as empty.
    /// </summary>
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
