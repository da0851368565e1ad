/*
 * Defines a protobuf-net contract in which all three members are required, so spriteId and dir are
 * written even at 0 or 0f. dir is a four-byte fixed float. Unknown tags are kept in the extension
 * object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SForceStopMsg27")]
  public class SForceStopMsg27 : global::ProtoBuf.IExtensible
  {
    public SForceStopMsg27() {}
    
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private message.Vector2Msg _pos;
    /// <summary>
    /// Required nested Vector2Msg with no initialiser. It is null on a new instance until it is set
    /// or read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public message.Vector2Msg pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private float _dir;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
