/*
 * Holds a team's basic record: an optional name string, then a required int id and a required bool
 * at tags 2 and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamBaseInfo")]
  public partial class TeamBaseInfo : global::ProtoBuf.IExtensible
  {
    public TeamBaseInfo() {}
    
    /// <summary>
    /// Left out of the output while it equals the "" default, so a nameless team serializes as just
    /// the id and the bool.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _nTeamId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nTeamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTeamId
    {
      get { return _nTeamId; }
      set { _nTeamId = value; }
    }
    /// <summary>
    /// A bool with DataFormat.Default is written as a varint of 0 or 1. Because it is required,
    /// false is still sent.
    /// </summary>
    private bool _isDart;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isDart", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isDart
    {
      get { return _isDart; }
      set { _isDart = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
