/*
 * Protobuf-net request contract holding three ints, itemBuyType, sort and subType, as fields 1, 2
 * and 3. Each is marked required, so it is written on every serialization, even when its value is
 * 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMallListMsg217")]
  public partial class CRequestMallListMsg217 : global::ProtoBuf.IExtensible
  {
    public CRequestMallListMsg217() {}
    
    private int _itemBuyType;
    /// <summary>
    /// Field numbers, not names, identify fields on the wire. TwosComplement is plain varint, so 0
    /// to 127 take one byte and a negative value such as -1 takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemBuyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemBuyType
    {
      get { return _itemBuyType; }
      set { _itemBuyType = value; }
    }
    private int _sort;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    private int _subType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    /// <summary>
    /// Buffer for fields read from input that match no member, so they can be written back out;
    /// created only when asked for with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
