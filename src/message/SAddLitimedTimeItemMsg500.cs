/*
 * Holds a protobuf-net contract with two required scalars and an optional nested
 * LitimedTimeItemInfo. Wire fields this contract does not declare are kept in an extension store,
 * so they survive a read followed by a rewrite.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddLitimedTimeItemMsg500")]
  public partial class SAddLitimedTimeItemMsg500 : global::ProtoBuf.IExtensible
  {
    public SAddLitimedTimeItemMsg500() {}
    
    private int _bagType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private bool _isDropSprite;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isDropSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isDropSprite
    {
      get { return _isDropSprite; }
      set { _isDropSprite = value; }
    }
    /// <summary>
    /// Optional and starts as null. When null, nothing is written for tag 3, and a reader that
    /// finds no tag 3 leaves it null, so consumers must check it before use.
    /// </summary>
    private LitimedTimeItemInfo _itemInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"itemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LitimedTimeItemInfo itemInfo
    {
      get { return _itemInfo; }
      set { _itemInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
