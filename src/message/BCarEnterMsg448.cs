/*
 * Describes a car entering view as a protobuf-net contract. It has seven required integers, an
 * optional Vector2Msg position and three repeated lists: BuffInfo, CarPassengerInfo and
 * PropPairMsg. On write, protobuf-net emits members in ascending tag order and writes each list
 * element as its own nested message, so empty lists and a null curPos cost nothing. On read, it
 * fills the existing lists in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BCarEnterMsg448")]
  public partial class BCarEnterMsg448 : global::ProtoBuf.IExtensible
  {
    public BCarEnterMsg448() {}
    
    private int _battleRelation;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleRelation
    {
      get { return _battleRelation; }
      set { _battleRelation = value; }
    }
    /// <summary>
    /// Read-only, so deserializing into a reused instance appends buffs to those already present;
    /// call Clear first to start empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BuffInfo> _buffs = new global::System.Collections.Generic.List<BuffInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BuffInfo> buffs
    {
      get { return _buffs; }
    }
  
    /// <summary>
    /// Optional nested message; null means no tag 3 is written and the reader sees null.
    /// </summary>
    private Vector2Msg _curPos = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg curPos
    {
      get { return _curPos; }
      set { _curPos = value; }
    }
    private int _currState;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }
    private int _dir;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _modelId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    /// <summary>
    /// Each passenger is written as a separate tag 8 entry, so the wire order matches the list
    /// order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CarPassengerInfo> _passInfo = new global::System.Collections.Generic.List<CarPassengerInfo>();
    [global::ProtoBuf.ProtoMember(8, Name=@"passInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CarPassengerInfo> passInfo
    {
      get { return _passInfo; }
    }
  
    /// <summary>
    /// Has no setter, like the other lists; callers add to or clear this list rather than assigning
    /// a new one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropPairMsg> _props = new global::System.Collections.Generic.List<PropPairMsg>();
    [global::ProtoBuf.ProtoMember(9, Name=@"props", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> props
    {
      get { return _props; }
    }
  
    private int _useType;
    /// <summary>
    /// Tag 10 as a varint is (10 &lt;&lt; 3) | 0 = 80, or 0x50, which still fits in one tag byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"useType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useType
    {
      get { return _useType; }
      set { _useType = value; }
    }
    private int _useValue;
    /// <summary>
    /// Tag byte 0x58; the last field, and it is always written because it is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"useValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useValue
    {
      get { return _useValue; }
      set { _useValue = value; }
    }
    /// <summary>
    /// Unknown fields go here and are written back after the declared ones.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
