/*
 * A protobuf-net contract of three required ints, goodsIndex, npcId and serviceId, as fields 1 to
 * 3. Each one is written on every serialize.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CNPCSellGoodsMsg588")]
  public partial class CNPCSellGoodsMsg588 : global::ProtoBuf.IExtensible
  {
    public CNPCSellGoodsMsg588() {}
    
    /// <summary>
    /// goodsIndex is a plain int with no bounds check here, so any value, negatives included,
    /// reaches the stream.
    /// </summary>
    private int _goodsIndex;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goodsIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goodsIndex
    {
      get { return _goodsIndex; }
      set { _goodsIndex = value; }
    }
    private int _npcId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"npcId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int npcId
    {
      get { return _npcId; }
      set { _npcId = value; }
    }
    /// <summary>
    /// Like the two fields before it, serviceId is a varint, so a negative value takes ten bytes on
    /// the wire.
    /// </summary>
    private int _serviceId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"serviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serviceId
    {
      get { return _serviceId; }
      set { _serviceId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
