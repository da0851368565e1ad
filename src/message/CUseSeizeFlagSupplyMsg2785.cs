/*
 * Declares a protobuf-net contract mixing scalar and nested message members: a float dir, a bool
 * microFollow, ints supplyIndex and targetId, and two optional Vector2Msg positions, shiftPos and
 * targetPos. Required members are always written, while either position is omitted when left null,
 * so a reader must check them for null before use.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseSeizeFlagSupplyMsg2785")]
  public partial class CUseSeizeFlagSupplyMsg2785 : global::ProtoBuf.IExtensible
  {
    public CUseSeizeFlagSupplyMsg2785() {}
    
    private float _dir;
    /// <summary>
    /// FixedSize stores the float as four little-endian bytes, so every value, including 0, costs
    /// five bytes with its tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private bool _microFollow;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"microFollow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool microFollow
    {
      get { return _microFollow; }
      set { _microFollow = value; }
    }
    /// <summary>
    /// Defaults to null; when absent on the wire it stays null after decoding, and when set it is
    /// written as a length-prefixed nested message.
    /// </summary>
    private Vector2Msg _shiftPos = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"shiftPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg shiftPos
    {
      get { return _shiftPos; }
      set { _shiftPos = value; }
    }
    private int _supplyIndex;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"supplyIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int supplyIndex
    {
      get { return _supplyIndex; }
      set { _supplyIndex = value; }
    }
    private int _targetId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetId
    {
      get { return _targetId; }
      set { _targetId = value; }
    }
    private Vector2Msg _targetPos = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
