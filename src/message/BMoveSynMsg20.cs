/*
 * Syncs a sprite's movement: a required float dir, a repeated list of Vector2Msg positions and the
 * required spriteId, as a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BMoveSynMsg20")]
  public partial class BMoveSynMsg20 : global::ProtoBuf.IExtensible
  {
    public BMoveSynMsg20() {}
    
    private float _dir;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    /// <summary>
    /// Unlike BMoveStopMsg21, which carries one optional pos, this holds a list; the list is never
    /// null, keeps the order in which entries were written, and an empty list sends nothing, so a
    /// reader sees Count 0.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Vector2Msg> _posList = new global::System.Collections.Generic.List<Vector2Msg>();
    [global::ProtoBuf.ProtoMember(2, Name=@"posList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Vector2Msg> posList
    {
      get { return _posList; }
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
