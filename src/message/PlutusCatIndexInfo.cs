/*
 * Holds two required ints and a required float under tags 1 to 3 in a protobuf-net message. All
 * three are written on every encode: the ints as varints and the float as four fixed bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlutusCatIndexInfo")]
  public partial class PlutusCatIndexInfo : global::ProtoBuf.IExtensible
  {
    public PlutusCatIndexInfo() {}
    
    private int _bigRewardId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bigRewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bigRewardId
    {
      get { return _bigRewardId; }
      set { _bigRewardId = value; }
    }
    private int _iconId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"iconId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int iconId
    {
      get { return _iconId; }
      set { _iconId = value; }
    }
    private float _itemNum;
    /// <summary>
    /// This is a float, unlike the int itemNum of PlutusCatRecord; FixedSize gives key 0x1D
    /// ((3&lt;&lt;3)|5) followed by four bytes, so fractional values survive and a peer that reads
    /// it as an int would not match.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float itemNum
    {
      get { return _itemNum; }
      set { _itemNum = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
