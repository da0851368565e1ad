/*
 * Protobuf-net contract with eleven members, nine integers and two strings, nested as basicInfo in
 * MarryApplyInfo. Each integer is required and so is written on every serialization, while name
 * and homeName are skipped when empty. Field numbers 1 to 11 fit in a one-byte key; a member added
 * at number 16 or above would need a two-byte key.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MarryRoleBasicInfo")]
  public partial class MarryRoleBasicInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates the instance through this public parameterless constructor before
    /// filling members from the wire.
    /// </summary>
    public MarryRoleBasicInfo() {}
    
    /// <summary>
    /// Field 1 with varint wire type gives key 0x08. Changing this number, not the property name,
    /// is what breaks compatibility with peers.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private string _name = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _career;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    private int _peaklevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"peaklevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peaklevel
    {
      get { return _peaklevel; }
      set { _peaklevel = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    /// <summary>
    /// TwosComplement encodes an int as a varint sign-extended to 64 bits. So 300 takes two bytes
    /// (0xAC 0x02), but any negative value, such as -1, takes ten.
    /// </summary>
    private int _power;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }
    private string _homeName = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"homeName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string homeName
    {
      get { return _homeName; }
      set { _homeName = value; }
    }
    private int _homeId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"homeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int homeId
    {
      get { return _homeId; }
      set { _homeId = value; }
    }
    /// <summary>
    /// Field 11 with varint wire type gives key 11 &lt;&lt; 3 = 88 (0x58), still a single byte.
    /// </summary>
    private int _viplevel;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"viplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int viplevel
    {
      get { return _viplevel; }
      set { _viplevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
