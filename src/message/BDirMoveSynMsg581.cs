/*
 * Carries a direction update for one sprite as a protobuf-net contract: an optional base position,
 * a float direction and the sprite id, written in tag order 1, 2, 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BDirMoveSynMsg581")]
  public partial class BDirMoveSynMsg581 : global::ProtoBuf.IExtensible
  {
    public BDirMoveSynMsg581() {}
    
    private Vector2Msg _basePos = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"basePos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg basePos
    {
      get { return _basePos; }
      set { _basePos = value; }
    }
    private float _dir;
    /// <summary>
    /// FixedSize makes the float a 4-byte value, and IsRequired writes it even at 0, so this field
    /// always costs 5 bytes: tag byte 0x15 plus 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
