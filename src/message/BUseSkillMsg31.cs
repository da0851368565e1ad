/*
 * Defines a protobuf-net contract with two required ints and six optional members, read and
 * written by the ProtoBuf serializer by tag number. Optional members equal to their default of 0,
 * 0f, false or null are left off the wire and read back as that default. Its tags 2 to 7 carry the
 * same names and types as tags 1 to 6 of CUseSkillMsg29, shifted up by one after useId. The bytes
 * of one message therefore cannot be decoded as the other.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUseSkillMsg31")]
  public class BUseSkillMsg31 : global::ProtoBuf.IExtensible
  {
    public BUseSkillMsg31() {}
    
    private int _useId;
    /// <summary>
    /// Tags 1 and 2 are required, so both ints are written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"useId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useId
    {
      get { return _useId; }
      set { _useId = value; }
    }
    private int _skillId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    private int _targetId = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetId
    {
      get { return _targetId; }
      set { _targetId = value; }
    }
    private message.Vector2Msg _targetPos = null;
    /// <summary>
    /// Optional position with a null default. When it is unset, no tag-4 bytes are written and the
    /// reader leaves it null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.Vector2Msg targetPos
    {
      get { return _targetPos; }
      set { _targetPos = value; }
    }
    private float _dir = default(float);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private bool _microFollow = default(bool);
    /// <summary>
    /// Optional bool: only true is sent, and absence reads back as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"microFollow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool microFollow
    {
      get { return _microFollow; }
      set { _microFollow = value; }
    }
    private message.Vector2Msg _shiftPos = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"shiftPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.Vector2Msg shiftPos
    {
      get { return _shiftPos; }
      set { _shiftPos = value; }
    }
    private int _level = default(int);
    /// <summary>
    /// Optional here, unlike the required level in BMonsterEnterMsg28. A level of 0 is not sent and
    /// reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
