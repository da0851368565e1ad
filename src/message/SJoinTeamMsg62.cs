/*
 * Carries an optional nested TeamInfo and a required boolean as fields 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SJoinTeamMsg62")]
  public partial class SJoinTeamMsg62 : global::ProtoBuf.IExtensible
  {
    public SJoinTeamMsg62() {}
    
    /// <summary>
    /// Null unless set or received; a null value is omitted when writing.
    /// </summary>
    private TeamInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    /// <summary>
    /// The binary encoding identifies this value only by tag 2, and false is still written because
    /// the field is required.
    /// </summary>
    private bool _isFirestEnterTeam;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isFirestEnterTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isFirestEnterTeam
    {
      get { return _isFirestEnterTeam; }
      set { _isFirestEnterTeam = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
