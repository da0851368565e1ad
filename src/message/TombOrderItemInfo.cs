/*
 * Describes one entry as a protobuf message with a string item and seven required ints: itemId,
 * itemNum, limitNum, needLevel, price, sort and tombOrder. protobuf-net maps each property to its
 * ProtoMember tag and decodes by tag, so renaming a property is harmless on the wire, but
 * renumbering a tag breaks compatibility with the peer.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TombOrderItemInfo")]
  public partial class TombOrderItemInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net builds instances through this parameterless constructor while deserializing, so
    /// it must stay.
    /// </summary>
    public TombOrderItemInfo() {}
    
    /// <summary>
    /// The field starts as "" and is optional with DefaultValue(""), so protobuf-net leaves it off
    /// the wire while it equals "". A reader therefore gets "" both when nothing was sent and when
    /// an empty string was sent.
    /// </summary>
    private string _item = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string item
    {
      get { return _item; }
      set { _item = value; }
    }
    private int _itemId;
    /// <summary>
    /// This and every later int is required, so it is always written, 0 included, as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _itemNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemNum
    {
      get { return _itemNum; }
      set { _itemNum = value; }
    }
    private int _limitNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"limitNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int limitNum
    {
      get { return _limitNum; }
      set { _limitNum = value; }
    }
    private int _needLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"needLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int needLevel
    {
      get { return _needLevel; }
      set { _needLevel = value; }
    }
    private int _price;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int price
    {
      get { return _price; }
      set { _price = value; }
    }
    private int _sort;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    private int _tombOrder;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"tombOrder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tombOrder
    {
      get { return _tombOrder; }
      set { _tombOrder = value; }
    }
    /// <summary>
    /// Keeps fields whose tags this class does not declare, so data added by a newer peer survives
    /// a read and is written back out on reserialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Delegates to protobuf-net, which creates the extension store lazily only when
    /// createIfMissing is true and otherwise may return null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
