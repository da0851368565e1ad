/*
 * Describes a protobuf-net message of ten fields: eight required integers and two optional
 * strings. Each field is read and written by its number. Every integer is emitted on each
 * serialization, while a string is omitted while it still equals its empty default. Fields the
 * contract does not declare are kept in the extension store and written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonGrouApplyRoleInfo")]
  public partial class DragonGrouApplyRoleInfo : global::ProtoBuf.IExtensible
  {
    public DragonGrouApplyRoleInfo() {}
    
    /// <summary>
    /// An int32 varint. A value such as 150000 takes three bytes after the tag, and values at or
    /// above 2^31 cannot be held.
    /// </summary>
    private int _battlepower;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battlepower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlepower
    {
      get { return _battlepower; }
      set { _battlepower = value; }
    }
    private int _campId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int campId
    {
      get { return _campId; }
      set { _campId = value; }
    }
    private int _career;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Marked required like its neighbours, so 0 is written explicitly rather than omitted.
    /// </summary>
    private int _peaklevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"peaklevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peaklevel
    {
      get { return _peaklevel; }
      set { _peaklevel = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    /// <summary>
    /// A 32-bit int in this message, so identifiers outside the int range cannot be carried in this
    /// field.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Starts empty instead of null. The DefaultValue("") lets the serializer skip field 8 while it
    /// is still empty.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _roleSex;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"roleSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleSex
    {
      get { return _roleSex; }
      set { _roleSex = value; }
    }
    /// <summary>
    /// Same handling as roleName. An input with no field 10 leaves the empty initial value in
    /// place.
    /// </summary>
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// Null until the serializer needs to store an unknown field, then created through
    /// Extensible.GetExtensionObject.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
