/*
 * Describes one avatar part with five required integers: avatarId, downColor, level, type and
 * upColor. Avatar holds a list of these, and protobuf-net writes them in tag order 1 to 5 as
 * varints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AvatarPart")]
  public partial class AvatarPart : global::ProtoBuf.IExtensible
  {
    public AvatarPart() {}
    
    private int _avatarId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"avatarId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int avatarId
    {
      get { return _avatarId; }
      set { _avatarId = value; }
    }
    private int _downColor;
    /// <summary>
    /// Tag byte 0x10; a downColor of 200 becomes the varint bytes 0xC8 0x01, three bytes in all for
    /// the field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"downColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int downColor
    {
      get { return _downColor; }
      set { _downColor = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _upColor;
    /// <summary>
    /// Tag 5 gives tag byte 0x28; all five tags are below 16, so each tag fits in one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"upColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int upColor
    {
      get { return _upColor; }
      set { _upColor = value; }
    }
    /// <summary>
    /// Stores fields this contract does not declare, so they are written back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
