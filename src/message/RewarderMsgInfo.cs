/*
 * Holds server and role identity plus an isGet flag and an index, serialized by protobuf-net with
 * tags 1 to 6. The two strings are optional with an empty default, while the ints and the bool are
 * required. A receiver therefore cannot tell an unset name from an empty one, because both arrive
 * as the initial empty string.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RewarderMsgInfo")]
  public partial class RewarderMsgInfo : global::ProtoBuf.IExtensible
  {
    public RewarderMsgInfo() {}
    
    private string _serverName = "";
    /// <summary>
    /// With DefaultValue("") protobuf-net omits this field when it equals the empty string, so a
    /// blank serverName costs no bytes; a non-empty one is written as length-prefixed UTF-8 after
    /// key byte 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"serverName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string serverName
    {
      get { return _serverName; }
      set { _serverName = value; }
    }
    private int _serverId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private bool _isGet;
    /// <summary>
    /// Required bool: false is still written, as key 0x28 followed by 0x00, and true as 0x28 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isGet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isGet
    {
      get { return _isGet; }
      set { _isGet = value; }
    }
    private int _index;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
