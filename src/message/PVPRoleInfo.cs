/*
 * Holds one role's identity as a protobuf-net message: an int roleId, a string name and two more
 * ints under tags 1 to 4. PVPHistoryBattleInfo embeds this type twice, so changing these tags
 * changes both of its nested fields on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPRoleInfo")]
  public partial class PVPRoleInfo : global::ProtoBuf.IExtensible
  {
    public PVPRoleInfo() {}
    
    private int _roleId;
    /// <summary>
    /// The member is required, so it is written even when it is 0, as 0x08 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private string _name = "";
    /// <summary>
    /// The field is left out of the output when it equals its "" default, which the field
    /// initializer also sets.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private int _carrer;
    /// <summary>
    /// Encoded as key 0x20 ((4&lt;&lt;3)|0) followed by a varint; a negative value takes 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"carrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int carrer
    {
      get { return _carrer; }
      set { _carrer = value; }
    }
    /// <summary>
    /// Keeps undeclared fields from decoded input so that re-encoding can write them back.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
