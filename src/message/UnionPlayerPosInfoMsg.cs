/*
 * Gives one player's position, a marker index, a sprite id and a play state as a protobuf-net
 * message. The position is a nested Vector2Msg.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionPlayerPosInfoMsg")]
  public partial class UnionPlayerPosInfoMsg : global::ProtoBuf.IExtensible
  {
    public UnionPlayerPosInfoMsg() {}
    
    /// <summary>
    /// Null leaves tag 1 out of the message entirely. When it is set, its x and y travel as fixed
    /// 4-byte floats inside the nested message.
    /// </summary>
    private Vector2Msg _pos = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private int _markIndex;
    /// <summary>
    /// Required, so index 0 is written explicitly. Nothing here bounds it against any marker table.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"markIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int markIndex
    {
      get { return _markIndex; }
      set { _markIndex = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    /// <summary>
    /// This value is stored as sent, with no mapping to named states.
    /// </summary>
    private int _playState;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"playState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playState
    {
      get { return _playState; }
      set { _playState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
