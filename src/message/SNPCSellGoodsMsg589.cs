/*
 * Carries three required 32-bit integers, goodsIndex, result and stock, as protobuf fields 1 to 3
 * for protobuf-net. Each property reads and writes its backing field directly. The explicit
 * interface method gives protobuf-net a place to keep wire fields whose tags this class does not
 * declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SNPCSellGoodsMsg589")]
  public partial class SNPCSellGoodsMsg589 : global::ProtoBuf.IExtensible
  {
    public SNPCSellGoodsMsg589() {}
    
    private int _goodsIndex;
    /// <summary>
    /// IsRequired makes protobuf-net write the field even when it is zero, and TwosComplement is
    /// plain varint, so a negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goodsIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goodsIndex
    {
      get { return _goodsIndex; }
      set { _goodsIndex = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _stock;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stock
    {
      get { return _stock; }
      set { _stock = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
