/*
 * Reports a sprite stop: a fixed 4-byte float dir, an optional Vector2Msg pos and a required
 * spriteId, serialized by protobuf-net in tag order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BMoveStopMsg21")]
  public partial class BMoveStopMsg21 : global::ProtoBuf.IExtensible
  {
    public BMoveStopMsg21() {}
    
    private float _dir;
    /// <summary>
    /// FixedSize keeps dir at 4 bytes whatever its value, and because it is required a dir of 0 is
    /// still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    /// <summary>
    /// May be null after reading if the sender left the position out, so callers must check it
    /// first.
    /// </summary>
    private Vector2Msg _pos = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg pos
    {
      get { return _pos; }
      set { _pos = value; }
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
