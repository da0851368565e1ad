/*
 * Carries one group member's summary as a protobuf-net contract: level, power, career, sex, camp
 * and role id, plus an optional name and union name. The serializer reads and writes each property
 * by its tag number, so the tag fixes the wire layout, not the property name or the order in the
 * source. Renumbering a tag breaks exchange with any peer still using the old number. Required
 * integers are written even when they are 0, while the two strings are skipped while they equal
 * the empty default.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonGroupMember")]
  public partial class DragonGroupMember : global::ProtoBuf.IExtensible
  {
    public DragonGroupMember() {}
    
    private int _battlePower;
    /// <summary>
    /// TwosComplement encodes the value as a plain varint. For example, 300 goes out as key 0x08
    /// followed by 0xAC 0x02. Any negative value costs ten bytes because it is sign-extended to 64
    /// bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }
    private int _careerId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int careerId
    {
      get { return _careerId; }
      set { _careerId = value; }
    }
    private bool _isLeader;
    /// <summary>
    /// The Default format for a bool is a varint holding 0 or 1. Because the field is required,
    /// false is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isLeader
    {
      get { return _isLeader; }
      set { _isLeader = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Starting at "" keeps a new object equal to the DefaultValue below, so an untouched name adds
    /// nothing to the encoded message.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _peaklevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"peaklevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peaklevel
    {
      get { return _peaklevel; }
      set { _peaklevel = value; }
    }
    private int _roleSex;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"roleSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleSex
    {
      get { return _roleSex; }
      set { _roleSex = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private int _camp;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int camp
    {
      get { return _camp; }
      set { _camp = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare, so they survive a read followed by a
    /// write. The library creates it only when asked with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
