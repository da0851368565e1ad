/*
 * Carries a float direction, a sprite id and an optional Vector2Msg target position as a
 * protobuf-net contract. Unlike the integer dir used in the car-enter contracts, dir here is a
 * four-byte float.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BDirMoveStopMsg583")]
  public partial class BDirMoveStopMsg583 : global::ProtoBuf.IExtensible
  {
    public BDirMoveStopMsg583() {}
    
    private float _dir;
    /// <summary>
    /// FixedSize float under tag byte 0x0D (field 1, wire type 5), always five bytes with the tag,
    /// and written even at 0.0 because it is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private Vector2Msg _targetPos = null;
    /// <summary>
    /// Optional nested message; null means no tag 3, and a reader then leaves targetPos null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg targetPos
    {
      get { return _targetPos; }
      set { _targetPos = value; }
    }
    /// <summary>
    /// Lazily created store for unknown fields so they survive a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
