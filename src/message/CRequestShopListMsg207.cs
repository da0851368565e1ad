/*
 * Protobuf-net request contract with two required ints, sort as field 1 and subType as field 2,
 * both varint-encoded.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestShopListMsg207")]
  public partial class CRequestShopListMsg207 : global::ProtoBuf.IExtensible
  {
    public CRequestShopListMsg207() {}
    
    private int _sort;
    /// <summary>
    /// Here sort is field 1, whereas CRequestMallListMsg217 uses field 2 for sort. The numbers, not
    /// the names, decide which member a peer fills.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    private int _subType;
    /// <summary>
    /// Required, so subType is written even at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
