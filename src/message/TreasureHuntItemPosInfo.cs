/*
 * Describes one position as a protobuf message: an optional nested ItemInfo plus five required
 * ints, postionId, posselectSpecial, posType, posTxtId and posIconId. protobuf-net writes posItem
 * as an embedded message only when it is non-null and always writes the ints, 0 included.
 * Properties are matched to the stream by tag number, not by name.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TreasureHuntItemPosInfo")]
  public partial class TreasureHuntItemPosInfo : global::ProtoBuf.IExtensible
  {
    public TreasureHuntItemPosInfo() {}
    
    /// <summary>
    /// posItem defaults to null, and when tag 1 is absent on input it stays null, so readers must
    /// check for null before using it.
    /// </summary>
    private ItemInfo _posItem = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"posItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemInfo posItem
    {
      get { return _posItem; }
      set { _posItem = value; }
    }
    /// <summary>
    /// postionId keeps its spelling on the wire through Name, but decoding uses the tag alone, so
    /// only tag 2 must match the peer.
    /// </summary>
    private int _postionId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"postionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int postionId
    {
      get { return _postionId; }
      set { _postionId = value; }
    }
    /// <summary>
    /// These ints are all required varints. protobuf-net writes each one even at 0, and because the
    /// type is signed, a negative value takes ten bytes.
    /// </summary>
    private int _posselectSpecial;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"posselectSpecial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posselectSpecial
    {
      get { return _posselectSpecial; }
      set { _posselectSpecial = value; }
    }
    private int _posType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"posType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posType
    {
      get { return _posType; }
      set { _posType = value; }
    }
    private int _posTxtId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"posTxtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posTxtId
    {
      get { return _posTxtId; }
      set { _posTxtId = value; }
    }
    private int _posIconId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"posIconId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posIconId
    {
      get { return _posIconId; }
      set { _posIconId = value; }
    }
    /// <summary>
    /// Lazily created by protobuf-net when createIfMissing is true, this object stores any unknown
    /// tags for round-tripping.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
