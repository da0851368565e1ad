/*
 * Describes one player entry as protobuf-net fields. Tags 1 to 8 (roleId, level, peaklevel,
 * career, sex, isOnline, rankPowerLevel and the string name) are required and always written. Tags
 * 9 to 12 (signType, enterCaptureTime, unionJob and battlePower) are optional and dropped from the
 * output when 0. SSendDragonBattleDetailMsg1290 carries a list of these in its player field.
 * Unknown tags read from the wire are kept in extensionObject for round trips.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonBattlePlayerInfo")]
  public partial class DragonBattlePlayerInfo : global::ProtoBuf.IExtensible {
    public DragonBattlePlayerInfo() {}
    
    private int _roleId;
    /// <summary>
    /// roleId is a required varint, so a value of 0 is still written, as key 0x08 plus byte 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    private int _peaklevel;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"peaklevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peaklevel {
      get { return _peaklevel; }
      set { _peaklevel = value; }
    }
    private int _career;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career {
      get { return _career; }
      set { _career = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex {
      get { return _sex; }
      set { _sex = value; }
    }
    /// <summary>
    /// isOnline is an int on the wire, not a bool. Whatever int value the sender puts here is read
    /// back unchanged, without being limited to 0 and 1.
    /// </summary>
    private int _isOnline;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"isOnline", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isOnline {
      get { return _isOnline; }
      set { _isOnline = value; }
    }
    private int _rankPowerLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"rankPowerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankPowerLevel {
      get { return _rankPowerLevel; }
      set { _rankPowerLevel = value; }
    }
    /// <summary>
    /// name is a length-prefixed UTF-8 string. Because it is required, an empty name is still
    /// written, as key 0x42 and length byte 0.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// From here down, each field is optional. A 0 value costs no bytes, and a reader cannot tell a
    /// sent 0 from an omitted field, because both read back as 0.
    /// </summary>
    private int _signType = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"signType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int signType {
      get { return _signType; }
      set { _signType = value; }
    }
    /// <summary>
    /// enterCaptureTime uses TwosComplement varint encoding. Values under 128 take one byte, while
    /// any negative value takes ten bytes on the wire.
    /// </summary>
    private int _enterCaptureTime = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"enterCaptureTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int enterCaptureTime {
      get { return _enterCaptureTime; }
      set { _enterCaptureTime = value; }
    }
    private int _unionJob = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"unionJob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int unionJob {
      get { return _unionJob; }
      set { _unionJob = value; }
    }
    /// <summary>
    /// battlePower is a signed 32-bit int, so it cannot carry values above 2147483647. Tag 12 gives
    /// it the key byte 0x60 when it is non-zero.
    /// </summary>
    private int _battlePower = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int battlePower {
      get { return _battlePower; }
      set { _battlePower = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
