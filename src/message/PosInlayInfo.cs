/*
 * Carries five required ints, a required bool and a repeated list of PosInlayInfoInfo entries
 * under tags 1 to 7 in a protobuf-net message. The list sits at tag 2, between exp and isOpen. It
 * is created together with the object, has no setter and is filled in place by decoding and by
 * callers. Each required scalar is written on every encode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PosInlayInfo")]
  public partial class PosInlayInfo : global::ProtoBuf.IExtensible
  {
    public PosInlayInfo() {}
    
    private int _exp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// The list is never null; decoding into a reused instance appends to it, so callers must clear
    /// it first, and nothing here prevents two entries with the same holeId.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PosInlayInfoInfo> _infos = new global::System.Collections.Generic.List<PosInlayInfoInfo>();
    /// <summary>
    /// Each entry is written as key 0x12 ((2&lt;&lt;3)|2) followed by its length-prefixed body; an
    /// empty list writes no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PosInlayInfoInfo> infos
    {
      get { return _infos; }
    }
  
    private bool _isOpen;
    /// <summary>
    /// Encoded as a bool varint: the key 0x18 followed by 0x00 or 0x01, and it is written even when
    /// false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOpen
    {
      get { return _isOpen; }
      set { _isOpen = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _linkId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"linkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int linkId
    {
      get { return _linkId; }
      set { _linkId = value; }
    }
    private int _linklv;
    /// <summary>
    /// Separate from level at tag 4; no check in this class links the two values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"linklv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int linklv
    {
      get { return _linklv; }
      set { _linklv = value; }
    }
    private int _posId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
