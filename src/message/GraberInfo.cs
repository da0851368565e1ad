/*
 * Describes one graber as a protobuf-net message. camp, career, combatPower, graberId, level,
 * peakLevel, sex and teamId are required integers, and graberName and unionName are optional
 * strings. Tags 1 to 10 follow the alphabetical order of the wire names. Both strings default to
 * "", so a missing name or union name reads back as "" rather than null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GraberInfo")]
  public partial class GraberInfo : global::ProtoBuf.IExtensible
  {
    public GraberInfo() {}
    
    private int _camp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int camp
    {
      get { return _camp; }
      set { _camp = value; }
    }
    private int _career;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    private int _combatPower;
    /// <summary>
    /// combatPower is a 32-bit signed int, so values above 2147483647 cannot be held, and a
    /// negative value would cost ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"combatPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int combatPower
    {
      get { return _combatPower; }
      set { _combatPower = value; }
    }
    private int _graberId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"graberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int graberId
    {
      get { return _graberId; }
      set { _graberId = value; }
    }
    private string _graberName = "";
    /// <summary>
    /// Written only when it is not "", so an empty name and an absent one look the same to the
    /// receiver.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"graberName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string graberName
    {
      get { return _graberName; }
      set { _graberName = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _peakLevel;
    /// <summary>
    /// peakLevel is a separate field from level, and nothing here relates the two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private int _teamId;
    /// <summary>
    /// teamId is required, so 0 is sent explicitly; the class gives 0 no special meaning.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamId
    {
      get { return _teamId; }
      set { _teamId = value; }
    }
    private string _unionName = "";
    /// <summary>
    /// Same default handling as graberName: "" is skipped on write and restored from the
    /// initializer on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
