/*
 * Bundles two strings and two ints into the protobuf-net contract CReconnectServerMsg329:
 * connectKey and userName are optional strings at tags 1 and 4, roleId and sceneId are required
 * ints at tags 2 and 3. A fresh instance holds empty strings and zero ints, and protobuf-net
 * writes fields in tag order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReconnectServerMsg329")]
  public partial class CReconnectServerMsg329 : global::ProtoBuf.IExtensible
  {
    public CReconnectServerMsg329() {}
    
    private string _connectKey = "";
    /// <summary>
    /// Not required and defaulted to "", so protobuf-net leaves an empty connectKey off the wire,
    /// and a reader that finds no tag 1 keeps the "" initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"connectKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string connectKey
    {
      get { return _connectKey; }
      set { _connectKey = value; }
    }
    private int _roleId;
    /// <summary>
    /// Required, so roleId is written even when it is 0; that lets a receiver tell a zero apart
    /// from an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _sceneId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sceneId
    {
      get { return _sceneId; }
      set { _sceneId = value; }
    }
    private string _userName = "";
    /// <summary>
    /// Same rule as connectKey: an empty userName is omitted when writing and comes back as ""
    /// after a read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    /// <summary>
    /// Keeps fields read from the wire that the class does not declare, so protobuf-net writes them
    /// back out on reserialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
