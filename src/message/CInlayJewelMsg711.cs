/*
 * Protobuf-net contract with three required integers tagged 1 to 3: holeId, itemId and posId.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CInlayJewelMsg711")]
  public partial class CInlayJewelMsg711 : global::ProtoBuf.IExtensible
  {
    public CInlayJewelMsg711() {}
    
    /// <summary>
    /// Members are written in tag order, so holeId 1, itemId 2 and posId 3 encode as 08 01 10 02 18
    /// 03.
    /// </summary>
    private int _holeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeId
    {
      get { return _holeId; }
      set { _holeId = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// Each of the three is required, so a posId of 0 still appears on the wire; none of them is
    /// range-checked here.
    /// </summary>
    private int _posId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
