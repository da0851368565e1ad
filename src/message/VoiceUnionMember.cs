/*
 * Describes one union member as a protobuf-net message: eight required ints and one optional name.
 * Tags 1 to 9 follow alphabetical field names, so inserting a field in order would shift later
 * tags and break compatibility with existing peers.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VoiceUnionMember")]
  public partial class VoiceUnionMember : global::ProtoBuf.IExtensible
  {
    public VoiceUnionMember() {}
    
    /// <summary>
    /// This is an int32 written as a varint, so values above 2147483647 cannot be held. Negative
    /// values encode in ten bytes.
    /// </summary>
    private int _battlePower;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }
    private int _career;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    /// <summary>
    /// The job is stored as sent, separately from career. Nothing here ties the two together.
    /// </summary>
    private int _job;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int job
    {
      get { return _job; }
      set { _job = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// The name is skipped when it equals "", so an empty name and an unsent one read back the
    /// same.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    /// <summary>
    /// Required at tag 7. The class does not check it for duplicates or zero.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// This is an int, not an enum, so any number is accepted.
    /// </summary>
    private int _sex;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    /// <summary>
    /// Required, so a vipLevel of 0 is still written.
    /// </summary>
    private int _vipLevel;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
