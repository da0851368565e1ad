/*
 * Describes one role's entry, with roleId, a long hurtValue, unionId, an optional roleName and
 * rank, as a protobuf-net message with tags 1 to 5. The numbers are required varints, while the
 * name is left out of the output when empty and reads back as empty when absent.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleBigBossFightInfo")]
  public partial class RoleBigBossFightInfo : global::ProtoBuf.IExtensible
  {
    public RoleBigBossFightInfo() {}
    
    private int _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// hurtValue is a long, so it can exceed the int limit of 2147483647; as a varint, 3000000000
    /// needs five bytes.
    /// </summary>
    private long _hurtValue;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hurtValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long hurtValue
    {
      get { return _hurtValue; }
      set { _hurtValue = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// The field initializer gives "" rather than null, so an object without a name returns a
    /// non-null string after construction or deserialization until a caller sets it otherwise.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _rank;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
