/*
 * Pairs holeId with jewelId, two required ints at tags 1 and 2, in a protobuf-net message that
 * PosInlayInfo.infos uses as its element type. Both values are written as varints on every encode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PosInlayInfoInfo")]
  public partial class PosInlayInfoInfo : global::ProtoBuf.IExtensible
  {
    public PosInlayInfoInfo() {}
    
    private int _holeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeId
    {
      get { return _holeId; }
      set { _holeId = value; }
    }
    private int _jewelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"jewelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jewelId
    {
      get { return _jewelId; }
      set { _jewelId = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
