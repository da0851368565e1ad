/*
 * Defines a protobuf-net contract whose only required member is skillId at tag 1. Its six other
 * members are optional and are left out of the stream when they equal their defaults. The ProtoBuf
 * serializer maps each member by tag number, and unknown tags are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseSkillMsg29")]
  public class CUseSkillMsg29 : global::ProtoBuf.IExtensible
  {
    public CUseSkillMsg29() {}
    
    private int _skillId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    private int _targetId = default(int);
    /// <summary>
    /// Because 0 is the declared default and is not written, a targetId of 0 looks the same on the
    /// wire as no target at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetId
    {
      get { return _targetId; }
      set { _targetId = value; }
    }
    private message.Vector2Msg _targetPos = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.Vector2Msg targetPos
    {
      get { return _targetPos; }
      set { _targetPos = value; }
    }
    private float _dir = default(float);
    /// <summary>
    /// Fixed-size float: always four little-endian bytes after a one-byte key ((4 &lt;&lt; 3) | 5 =
    /// 37). Any non-zero dir therefore costs five bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private bool _microFollow = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"microFollow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool microFollow
    {
      get { return _microFollow; }
      set { _microFollow = value; }
    }
    private message.Vector2Msg _shiftPos = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"shiftPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.Vector2Msg shiftPos
    {
      get { return _shiftPos; }
      set { _shiftPos = value; }
    }
    private int _useSkillType = default(int);
    /// <summary>
    /// Optional int with default 0, omitted when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"useSkillType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int useSkillType
    {
      get { return _useSkillType; }
      set { _useSkillType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
