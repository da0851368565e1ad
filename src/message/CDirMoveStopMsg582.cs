/*
 * Encodes a required float direction and an optional nested 2D position as a protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDirMoveStopMsg582")]
  public partial class CDirMoveStopMsg582 : global::ProtoBuf.IExtensible
  {
    public CDirMoveStopMsg582() {}
    
    private float _dir;
    /// <summary>
    /// FixedSize stores the float as four little-endian bytes after the header 0x0D, so every
    /// instance spends five bytes on it whatever its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    /// <summary>
    /// This is null by default, and a null value is left off the wire, so a receiver sees null
    /// again rather than an empty position.
    /// </summary>
    private Vector2Msg _targetPos = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg targetPos
    {
      get { return _targetPos; }
      set { _targetPos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
