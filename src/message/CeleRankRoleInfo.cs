/*
 * Describes one protobuf-net message entry of two required integers and two optional strings.
 * Cele6Info uses it both for its repeated field 1 and for its single field 4, so any change here
 * reaches both places.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CeleRankRoleInfo")]
  public partial class CeleRankRoleInfo : global::ProtoBuf.IExtensible
  {
    public CeleRankRoleInfo() {}
    
    /// <summary>
    /// TwosComplement is a standard varint rather than zigzag encoding. Small non-negative values
    /// take one byte after the tag, and any negative value takes ten.
    /// </summary>
    private int _sort;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    private int _money;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money
    {
      get { return _money; }
      set { _money = value; }
    }
    /// <summary>
    /// Initialized to empty, so a read sees null only if a caller assigns null. The DefaultValue
    /// lets the serializer skip the field while it is still empty.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private string _serverName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"serverName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string serverName
    {
      get { return _serverName; }
      set { _serverName = value; }
    }
    /// <summary>
    /// Receives unknown fields read from the wire and returns them on the next write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
