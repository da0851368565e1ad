/*
 * Holds a single record as a protobuf message, not a collection: required ints hurt and roleId,
 * and an optional string roleName. protobuf-net always writes the ints and skips roleName while it
 * equals "".
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionBossHurtList")]
  public partial class UnionBossHurtList : global::ProtoBuf.IExtensible
  {
    public UnionBossHurtList() {}
    
    private int _hurt;
    /// <summary>
    /// hurt is required, so a value of 0 is sent, and a negative value is encoded as a ten-byte
    /// varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hurt
    {
      get { return _hurt; }
      set { _hurt = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private string _roleName = "";
    /// <summary>
    /// Optional with a "" default, so a missing tag 3 decodes to "" and never to null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    /// <summary>
    /// Keeps undeclared tags for round-tripping.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
