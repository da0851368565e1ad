/*
 * Protobuf-net contract holding three required int32 fields (type, roleId and blessTime at tags 1,
 * 3 and 4) and an optional string name at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlessInfo")]
  public partial class BlessInfo : global::ProtoBuf.IExtensible
  {
    public BlessInfo() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// name sits at tag 2 between the required ints; it is optional with a default matching its
    /// initial value, so protobuf-net leaves it out while unchanged.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// blessTime is an int32 varint like the other ints here and is always written because it is
    /// required.
    /// </summary>
    private int _blessTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"blessTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int blessTime
    {
      get { return _blessTime; }
      set { _blessTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
