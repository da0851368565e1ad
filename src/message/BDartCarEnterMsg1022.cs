/*
 * Describes a dart car entering view as a protobuf-net contract. It has ten required scalars, two
 * repeated lists (BuffInfo and PropPairMsg), an optional Vector2Msg position and two optional
 * strings. On write, protobuf-net walks tags 1 to 15 in order, writes each list element as its own
 * nested message, and skips curPos when null and each string when it equals "". On read, it sets
 * the properties and appends to the two lists in place. The field set overlaps with the other
 * car-enter contract but adds owner, union, level and camp data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BDartCarEnterMsg1022")]
  public partial class BDartCarEnterMsg1022 : global::ProtoBuf.IExtensible
  {
    public BDartCarEnterMsg1022() {}
    
    private int _battleRelation;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleRelation
    {
      get { return _battleRelation; }
      set { _battleRelation = value; }
    }
    /// <summary>
    /// Read-only with no setter; deserializing into a reused instance adds to the buffs already
    /// held rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BuffInfo> _buffs = new global::System.Collections.Generic.List<BuffInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BuffInfo> buffs
    {
      get { return _buffs; }
    }
  
    private int _campId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int campId
    {
      get { return _campId; }
      set { _campId = value; }
    }
    /// <summary>
    /// A null position writes no tag 4, and a reader then leaves curPos as null.
    /// </summary>
    private Vector2Msg _curPos = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg curPos
    {
      get { return _curPos; }
      set { _curPos = value; }
    }
    private int _currState;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }
    private int _dir;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private bool _isBad;
    /// <summary>
    /// A bool in the Default format goes out as a varint 0 or 1 under tag byte 0x40, and it is
    /// written even when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"isBad", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isBad
    {
      get { return _isBad; }
      set { _isBad = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _modelId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    private int _ownerId;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"ownerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerId
    {
      get { return _ownerId; }
      set { _ownerId = value; }
    }
    private string _ownerName = "";
    /// <summary>
    /// Optional string with a default of ""; tag 12 as length-delimited gives tag byte (12 &lt;&lt;
    /// 3) | 2 = 98, or 0x62.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ownerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ownerName
    {
      get { return _ownerName; }
      set { _ownerName = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    /// <summary>
    /// Each PropPairMsg is written under its own tag 14 entry in list order, so an empty list
    /// writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropPairMsg> _props = new global::System.Collections.Generic.List<PropPairMsg>();
    [global::ProtoBuf.ProtoMember(14, Name=@"props", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> props
    {
      get { return _props; }
    }
  
    private string _unionName = "";
    /// <summary>
    /// Tag 15 is the highest tag that fits in one byte: (15 &lt;&lt; 3) | 2 = 122, or 0x7A. A tag
    /// of 16 or more would need two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// Keeps unknown fields for the next write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
