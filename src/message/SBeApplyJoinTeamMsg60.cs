/*
 * Describes an applicant with eight required ints and two optional strings, roleName and
 * unionName, under tags 1 to 10 in member-name order. The ints are always written, so zero values
 * travel explicitly, while each string has a DefaultValue equal to its initial value and is
 * omitted while unchanged. Tags 7 and 10 are the only members a sender can drop, and tag numbers
 * rather than declaration order fix the wire layout.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBeApplyJoinTeamMsg60")]
  public partial class SBeApplyJoinTeamMsg60 : global::ProtoBuf.IExtensible
  {
    public SBeApplyJoinTeamMsg60() {}
    
    /// <summary>
    /// battlePower is a 32-bit int, so values above 2,147,483,647 cannot be held, and negatives
    /// take ten bytes as a varint.
    /// </summary>
    private int _battlePower;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }
    private int _camp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int camp
    {
      get { return _camp; }
      set { _camp = value; }
    }
    private int _careerId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int careerId
    {
      get { return _careerId; }
      set { _careerId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    /// <summary>
    /// powerRankLevel, level and peakLevel are sent as independent ints, and the class enforces no
    /// relation among them.
    /// </summary>
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    /// <summary>
    /// A reader without tag 7 keeps the initial value, so an unset name and an unchanged name look
    /// the same.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    /// <summary>
    /// Follows the same rule as roleName, under tag 10.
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
    /// Holds wire fields this contract does not declare, created only when the helper is asked to.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
