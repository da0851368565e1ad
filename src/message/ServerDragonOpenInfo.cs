/*
 * Carries an integer state, a server id and an optional server name as a protobuf-net contract
 * with tags 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerDragonOpenInfo")]
  public partial class ServerDragonOpenInfo : global::ProtoBuf.IExtensible
  {
    public ServerDragonOpenInfo() {}
    
    /// <summary>
    /// Stored as an int rather than a bool, so any value is accepted and passed through; zero is
    /// still written because the member is required.
    /// </summary>
    private int _isOpen;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isOpen
    {
      get { return _isOpen; }
      set { _isOpen = value; }
    }
    private int _serverId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    /// <summary>
    /// Optional, so it is left off the wire while it equals its declared default, and a reader that
    /// sees no tag 3 keeps the initial value.
    /// </summary>
    private string _serverName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"serverName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string serverName
    {
      get { return _serverName; }
      set { _serverName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
